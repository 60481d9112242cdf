/*
 * Equality for an angular preset resolution, reached only through IEquatable<IScanResolution>. A
 * match needs the same ResolutionType and an IResolutionPreset with the same PresetType, and then
 * the base class compares the rest.
 */
using System;

using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
	internal partial class AngularPresetScanResolution {
		bool System.IEquatable<Brimeto.Ssi.Interfaces.Scanner.IScanResolution>.Equals(Brimeto.Ssi.Interfaces.Scanner.IScanResolution other)
		{
			if (other.ResolutionType == this.ResolutionType) {
				if (other is Brimeto.Ssi.Interfaces.Scanner.IResolutionPreset) {
					if ((other as Brimeto.Ssi.Interfaces.Scanner.IResolutionPreset).PresetType == this.PresetType) {
						return base.Equals(other);
					}
				}
			}
			return false;
		}
	}
}
