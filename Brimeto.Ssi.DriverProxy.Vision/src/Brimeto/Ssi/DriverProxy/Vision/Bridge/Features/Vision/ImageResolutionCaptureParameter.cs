/*
 * Adapts a generic capture-parameter proxy to the public image-resolution interface. Each member
 * fetches the proxy's image-resolution view anew and converts through the private ResolutionMap
 * table between the public Resolution enum and ResolutionProxy values. No resolution is stored
 * here; the only state is the proxy given to the constructor, also exposed as ProxyObject.
 */
using System.Collections.Generic;
using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
	internal class ImageResolutionCaptureParameter : ICaptureParameterImageResolution,
	                                                 IProxyObjectHolder<ICaptureParameterProxy>
	{
		#region Fields

		private readonly ICaptureParameterProxy proxy;

		#endregion

		#region Construction

		public ImageResolutionCaptureParameter(ICaptureParameterProxy proxy)
		{
			this.proxy = proxy;
		}

		#endregion

		#region ICaptureParameter implementation

		public CaptureParameterType Type => CaptureParameterType.CT_ImageResolution;

		#endregion

		#region ICaptureParameterImageResolution implementation

		/// <summary>
		/// As an iterator, this queries the proxy only once enumeration starts, and again on each
		/// new enumeration, so results reflect the proxy at that moment rather than at the call.
		/// </summary>
		public IEnumerable<Resolution> ListSupportedResolutions()
		{
			var resolutionProxyVector =
				ICaptureParameterProxy.getCaptureParameterImageResolution(ProxyObject).listSupportedResolutions();
			foreach (var resolutionProxy in resolutionProxyVector)
			{
				var resolution = ResolutionMap.Map.MapValueToKey(resolutionProxy);
				yield return resolution;
			}
		}

		/// <summary>
		/// The public value is mapped to its proxy value first, so the proxy alone decides support.
		/// </summary>
		public bool IsSupported(Resolution imageResolution)
		{
			return ICaptureParameterProxy
			       .getCaptureParameterImageResolution(ProxyObject)
			       .isSupported(ResolutionMap.Map.MapKeyToValue(imageResolution));
		}

		public Resolution Resolution
		{
			get
			{
				return ResolutionMap.Map
				                    .MapValueToKey(ICaptureParameterProxy
				                                  .getCaptureParameterImageResolution(ProxyObject)
				                                  .getResolution());
			}
			// Reading Resolution after a set asks the proxy again instead of returning the
			// assigned value.
			set
			{
				ICaptureParameterProxy
				  .getCaptureParameterImageResolution(ProxyObject)
				  .setResolution(ResolutionMap.Map.MapKeyToValue(value));
			}
		}

		#endregion

		#region IProxyObjectHolder

		public ICaptureParameterProxy ProxyObject => proxy;

		#endregion

		#region Other public methods

		/// <summary>
		/// The getters read through the proxy and nothing is cached, so there is nothing to
		/// refresh.
		/// </summary>
		public void UpdateFromProxy()
		{
		}

		#endregion

		#region Helper classes

		private class ResolutionMap : MappingTable<ResolutionMap, Resolution, ResolutionProxy>
		{
			#region MappingTable implementation

			/// <summary>
			/// Each Add pairs one public Resolution with one ResolutionProxy, and lookups in both
			/// directions rely on these pairs.
			/// </summary>
			protected override void Fill()
			{
				Add(Resolution.XGA1024x768, ResolutionProxy.R_XGA);
				Add(Resolution.XGA4TH512x384, ResolutionProxy.R_XGA4TH);
				Add(Resolution.WVGA752x480, ResolutionProxy.R_WVGA752x480);
				Add(Resolution.QQVGA160x120, ResolutionProxy.R_QQVGA160x120);
				Add(Resolution.FiveMP2592x1944, ResolutionProxy.R_FiveMP);
				Add(Resolution.WVGA4TH376x240, ResolutionProxy.R_WVGA4TH376x240);
				Add(Resolution.XGA16TH256x192, ResolutionProxy.R_XGA16TH);
				Add(Resolution.WVGA16TH184x120, ResolutionProxy.R_WVGA16TH184x120);
				Add(Resolution.QXGA2048x1536, ResolutionProxy.R_QXGA);
				Add(Resolution.QVGA320x240, ResolutionProxy.R_QVGA320x240);
				Add(Resolution.VGA640x480, ResolutionProxy.R_VGA);
			}

			#endregion
		}

		#endregion
	}
}
