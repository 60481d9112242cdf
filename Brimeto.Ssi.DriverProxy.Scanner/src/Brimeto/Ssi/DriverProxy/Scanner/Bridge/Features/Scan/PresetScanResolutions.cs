/*
 * Three preset resolutions sit over one scanner resolution proxy: a speed preset, an angular
 * preset and a spatial preset, each reporting its own ResolutionType. In all three, the preset
 * type and the list of supported preset types live in the proxy's preset view. A mapping table of
 * four pairs converts them between the public PresetType and PresetTypeProxy. The sub-level is
 * kept only in the object, with 0 as the sole offered value, and the spatial class borrows the
 * speed class's table because the angular class's table is private.
 */
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
	internal partial class PresetScanResolution : SpeedResolutionBridge, Brimeto.Ssi.Interfaces.Scanner.IResolutionPreset, Brimeto.Ssi.Interfaces.Scanner.IScanResolution, System.IEquatable<Brimeto.Ssi.Interfaces.Scanner.IScanResolution> {
		/// <summary>
		/// The constructor sets this to a one-element list holding 0, and ListSupportedSubLevel
		/// hands it out as is.
		/// </summary>
		private System.Collections.Generic.IEnumerable<int> listSupportedSubLevelValues;
		private int subLevel;

		public PresetScanResolution(IScanResolutionProxy proxyObject) : base(proxyObject)
		{
			this.listSupportedSubLevelValues = new int[] { 0 };
			this.subLevel = 0;
		}

		public override Brimeto.Ssi.Interfaces.Scanner.ResolutionType ResolutionType {
			get { return Brimeto.Ssi.Interfaces.Scanner.ResolutionType.SpeedPreset; }
		}

		public System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Scanner.PresetType> ListSupportedPresetTypes {
			get {
				PresetTypeVector temp = this.ResolutionPresetProxy.listSupportedPresetTypes();
				foreach (PresetTypeProxy item in temp) {
					// Because this getter is an iterator, the proxy is asked for its list only
					// when the result is enumerated, and asked again on each enumeration.
					yield return PresetTypeMap.Map.MapValueToKey(item);
				}
			}
		}

		private IResolutionPresetProxy ResolutionPresetProxy {
			get {
				// Fetched from the proxy through the static accessor on each use rather than held.
				return IScanResolutionProxy.getResolutionPreset(this.ProxyObject);
			}
		}

		public Brimeto.Ssi.Interfaces.Scanner.PresetType PresetType {
			get {
				return PresetTypeMap.Map.MapValueToKey(this.ResolutionPresetProxy.getPresetType());
			}
			set {
				// Maps the public value to the proxy's value and writes it straight to the proxy.
				// Nothing is cached here, so the getter reflects the proxy.
				this.ResolutionPresetProxy.setPresetType(PresetTypeMap.Map.MapKeyToValue(value));
			}
		}

		public System.Collections.Generic.IEnumerable<int> ListSupportedSubLevel {
			get { return listSupportedSubLevelValues; }
		}

		public int SubLevel {
			get {
				return subLevel;
			}
			set {
				// Any int is stored, even one outside ListSupportedSubLevel, and the value is not
				// passed to the proxy.
				subLevel = value;
			}
		}

		internal class PresetTypeMap : Brimeto.Ssi.DriverCommon.MappingTable<PresetTypeMap, Brimeto.Ssi.Interfaces.Scanner.PresetType, PresetTypeProxy> {
			protected override void Fill()
			{
				// Each Add pairs a public PresetType with its proxy counterpart; PresetTypeLookup
				// below repeats the same four pairs.
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.Coarse, PresetTypeProxy.PresetType_Coarse);
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.Fine, PresetTypeProxy.PresetType_Fine);
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.Standard, PresetTypeProxy.PresetType_Standard);
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.SuperFine, PresetTypeProxy.PresetType_SuperFine);
			}
		}
	}
}
namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
	internal partial class AngularPresetScanResolution : AngularScanResolution, Brimeto.Ssi.Interfaces.Scanner.IResolutionPreset, Brimeto.Ssi.Interfaces.Scanner.IScanResolution, System.IEquatable<Brimeto.Ssi.Interfaces.Scanner.IScanResolution> {
		private System.Collections.Generic.IEnumerable<int> listSupportedSubLevelValues;
		private int subLevel;

		public AngularPresetScanResolution(Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanResolutionProxy proxyObject) : base(proxyObject)
		{
			this.listSupportedSubLevelValues = new int[] { 0 };
			this.subLevel = 0;
		}

		public override Brimeto.Ssi.Interfaces.Scanner.ResolutionType ResolutionType {
			// This reports Preset rather than the speed variant's SpeedPreset, so the
			// ResolutionType check in equality keeps the two kinds apart.
			get { return Brimeto.Ssi.Interfaces.Scanner.ResolutionType.Preset; }
		}

		public System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Scanner.PresetType> ListSupportedPresetTypes {
			get {
				Brimeto.Ssi.DriverProxy.Scanner.Wrapper.PresetTypeVector temp = this.ResolutionPresetProxy.listSupportedPresetTypes();
				foreach (Brimeto.Ssi.DriverProxy.Scanner.Wrapper.PresetTypeProxy item in temp) {
					yield return PresetTypeLookup.Map.MapValueToKey(item);
				}
			}
		}

		public System.Collections.Generic.IEnumerable<int> ListSupportedSubLevel {
			get { return this.listSupportedSubLevelValues; }
		}

		public int SubLevel {
			get {
				return subLevel;
			}
			set {
				// Stored locally only, like the speed variant's sub-level; the proxy does not see
				// it.
				subLevel = value;
			}
		}

		private Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IResolutionPresetProxy ResolutionPresetProxy {
			get {
				return Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanResolutionProxy.getResolutionPreset(this.ProxyObject);
			}
		}

		public Brimeto.Ssi.Interfaces.Scanner.PresetType PresetType {
			get {
				return PresetTypeLookup.Map.MapValueToKey(this.ResolutionPresetProxy.getPresetType());
			}
			set {
				this.ResolutionPresetProxy.setPresetType(PresetTypeLookup.Map.MapKeyToValue(value));
			}
		}

		private class PresetTypeLookup : Brimeto.Ssi.DriverCommon.MappingTable<PresetTypeLookup, Brimeto.Ssi.Interfaces.Scanner.PresetType, Brimeto.Ssi.DriverProxy.Scanner.Wrapper.PresetTypeProxy> {
			protected override void Fill()
			{
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.Coarse, PresetTypeProxy.PresetType_Coarse);
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.Fine, PresetTypeProxy.PresetType_Fine);
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.Standard, PresetTypeProxy.PresetType_Standard);
				Add(Brimeto.Ssi.Interfaces.Scanner.PresetType.SuperFine, PresetTypeProxy.PresetType_SuperFine);
			}
		}
	}
}
namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
	/// <summary>
	/// A preset resolution over spatial intervals; it reports PresetSpatials and shares the preset
	/// kinds of the plain preset resolution.
	/// </summary>
	internal class SpatialPresetScanResolution : SpatialResolutionBridge, Brimeto.Ssi.Interfaces.Scanner.IResolutionPreset, Brimeto.Ssi.Interfaces.Scanner.IScanResolution {
		/// <summary>
		/// The constructor does not set this field, so it starts at the language default of 0,
		/// which matches the single offered sub-level.
		/// </summary>
		private int subLevel;

		public SpatialPresetScanResolution(IScanResolutionProxy proxyObject) : base(proxyObject)
		{
		}

		/// <summary>
		/// Hides the base member rather than overriding it. Because the class lists IScanResolution
		/// again, calls through that interface reach this property and get PresetSpatials. A call
		/// through a SpatialResolutionBridge reference gets the base class's value instead.
		/// </summary>
		public new Brimeto.Ssi.Interfaces.Scanner.ResolutionType ResolutionType {
			get { return Brimeto.Ssi.Interfaces.Scanner.ResolutionType.PresetSpatials; }
		}

		public System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Scanner.PresetType> ListSupportedPresetTypes {
			get {
				foreach (PresetTypeProxy item in this.ResolutionPresetProxy.listSupportedPresetTypes()) {
					// Reuses the speed preset's internal table, because the angular class's lookup
					// is private to it.
					yield return PresetScanResolution.PresetTypeMap.Map.MapValueToKey(item);
				}
			}
		}

		private IResolutionPresetProxy ResolutionPresetProxy {
			get { return IScanResolutionProxy.getResolutionPreset(this.ProxyObject); }
		}

		public Brimeto.Ssi.Interfaces.Scanner.PresetType PresetType {
			get { return PresetScanResolution.PresetTypeMap.Map.MapValueToKey(this.ResolutionPresetProxy.getPresetType()); }
			set { this.ResolutionPresetProxy.setPresetType(PresetScanResolution.PresetTypeMap.Map.MapKeyToValue(value)); }
		}

		/// <summary>
		/// Only sub-level 0 is offered, as in the other preset resolutions.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> ListSupportedSubLevel {
			// A new array is built on each get, so no caller can change the list another caller
			// sees.
			get { return new int[] { 0 }; }
		}

		public int SubLevel {
			get { return subLevel; }
			set { subLevel = value; }
		}
	}
}
