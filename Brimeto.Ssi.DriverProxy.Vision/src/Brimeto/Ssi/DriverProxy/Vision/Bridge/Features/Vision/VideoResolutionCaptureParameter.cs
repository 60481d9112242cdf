using System.Collections.Generic;
using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Translates between public Resolution values and the driver's ResolutionProxy values through
    /// ResolutionMapping in both directions, on every call.
    /// </summary>
    class VideoResolutionCaptureParameter : ICaptureParameterVideoResolution, IProxyObjectHolder<ICaptureParameterProxy>
    {
        private readonly ICaptureParameterProxy _proxyObject;

        /// <summary>
        /// Creates a new instance of video resolution.
        /// </summary>
        public VideoResolutionCaptureParameter(ICaptureParameterProxy proxy)
        {
            _proxyObject = proxy;
        }

        /// <summary>
        /// Gets the type of this parameter.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.VideoResolution;

        /// <summary>
        /// List all supported Video Resolutions
        /// </summary>
        /// <returns>supported resolutions</returns>
        public IEnumerable<Resolution> ListSupportedResolutions()
        {
            // Lazy iterator: the driver is queried only when enumeration starts, and again on each
            // new enumeration, so results can differ between passes.
            foreach (ResolutionProxy item in ICaptureParameterProxy.getCaptureParameterVideoResolution(ProxyObject).listSupportedResolutions())
                yield return ResolutionMapping.Map.MapValueToKey(item);
        }

        /// <summary>
        /// Check if resolution is supported.
        /// </summary>
        /// <param name="videoResolution">Resolution to be checked</param>
        /// <returns>Supported true; not supported false.</returns>
        public bool IsSupported(Resolution videoResolution)
        {
            // The public value is mapped to the driver value before asking; a resolution missing
            // from the mapping table is handled by MappingTable, not here.
            return ICaptureParameterProxy.getCaptureParameterVideoResolution(ProxyObject).isSupported(
                ResolutionMapping.Map.MapKeyToValue(videoResolution));
        }

        /// <summary>
        /// Gets or sets the video resolution.
        /// </summary>
        /// <value>The resolution.</value>
        public Resolution Resolution { get { return ResolutionMapping.Map.MapValueToKey(ICaptureParameterProxy.getCaptureParameterVideoResolution(ProxyObject).getResolution()); } set { ICaptureParameterProxy.getCaptureParameterVideoResolution(ProxyObject).setResolution(ResolutionMapping.Map.MapKeyToValue(value)); } }

        /// <summary>
        /// Driver proxy object.
        /// </summary>
        public ICaptureParameterProxy ProxyObject => _proxyObject;

        /// <summary>
        /// Updates this instance data from the proxy object.
        /// </summary>
        public void UpdateFromProxy()
        { }

        /// <summary>
        /// Mapping table between the public and driver resolution types; every Resolution used by
        /// this class must have an entry here for the translations to work.
        /// </summary>
        private class ResolutionMapping : MappingTable<ResolutionMapping, Resolution, ResolutionProxy>
        {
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
        }
    }
}
