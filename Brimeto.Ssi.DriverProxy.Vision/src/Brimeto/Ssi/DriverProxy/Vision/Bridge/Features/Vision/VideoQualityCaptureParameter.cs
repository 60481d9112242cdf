using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Quality is a double held only by the driver; reads and writes are forwarded through the
    /// proxy each time.
    /// </summary>
    class VideoQualityCaptureParameter : ICaptureParameterVideoQuality, IProxyObjectHolder<ICaptureParameterProxy>
    {
        private readonly ICaptureParameterProxy _proxyObject;

        /// <summary>
        /// Creates a new instance of video quality.
        /// </summary>
        public VideoQualityCaptureParameter(ICaptureParameterProxy proxy)
        {
            // Stored once and never replaced; all members depend on this proxy being non-null.
            _proxyObject = proxy;
        }

        /// <summary>
        /// Gets the type of this parameter.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.VideoQuality;

        /// <summary>
        /// Gets or sets the quality of video, recorded.
        /// </summary>
        public double Quality { get { return ICaptureParameterProxy.getCaptureParameterVideoQuality(ProxyObject).getVideoQuality(); } set { ICaptureParameterProxy.getCaptureParameterVideoQuality(ProxyObject).setVideoQuality(value); } }

        /// <summary>
        /// Driver proxy object.
        /// </summary>
        public ICaptureParameterProxy ProxyObject => _proxyObject;

        /// <summary>
        /// Updates this instance data from the proxy object.
        /// </summary>
        public void UpdateFromProxy()
        {}
    }
}
