using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Pass-through to the driver's video digital zoom; steps and magnifications are always read
    /// live from the proxy, so UpdateFromProxy has nothing to refresh.
    /// </summary>
    class VideoDigitalZoomCaptureParameter : ICaptureParameterVideoDigitalZoom, IProxyObjectHolder<ICaptureParameterProxy>
    {
        private ICaptureParameterProxy _proxyObject;

        /// <summary>
        /// Creates a new instance of this parameter.
        /// </summary>
        public VideoDigitalZoomCaptureParameter(ICaptureParameterProxy proxy)
        {
            ProxyObject = proxy;
        }

        /// <summary>
        /// Gets the type of this parameter.
        /// </summary>
        public CaptureParameterType Type => CaptureParameterType.DigitalZoomVideo;

        /// <summary>
        /// Gets the number of supported digital zoom steps.
        /// </summary>
        public int NumberOfSteps => ICaptureParameterProxy.getCaptureParameterVideoDigitalZoom(ProxyObject).getNumberOfSteps();

        /// <summary>
        /// Gets or sets the digital zoom step.
        /// </summary>
        public int ZoomStep { get { return ICaptureParameterProxy.getCaptureParameterVideoDigitalZoom(ProxyObject).getZoomStep(); } set { ICaptureParameterProxy.getCaptureParameterVideoDigitalZoom(ProxyObject).setZoomStep(value); } }

        /// <summary>
        /// Returns the magnification level for given zoom step.
        /// </summary>
        /// <param name="zoomStep">Zoom step to get the magnification level.</param>
        /// <returns>Magnification factor</returns>
        public double GetMagnification(int zoomStep)
        {
            // The step is passed to the driver unchecked; keeping it within NumberOfSteps is left
            // to the caller or the driver.
            return ICaptureParameterProxy.getCaptureParameterVideoDigitalZoom(ProxyObject).getMagnification(zoomStep);
        }

        /// <summary>
        /// Driver proxy object.
        /// </summary>
        public ICaptureParameterProxy ProxyObject
        {
            get
            {
                return _proxyObject;
            }
            // Private setter so the proxy can only be set by the constructor, matching the
            // readonly fields of the sibling parameters.
            private set
            {
                _proxyObject = value;
            }
        }

        /// <summary>
        /// Updates this instance data from the proxy object.
        /// </summary>
        public void UpdateFromProxy()
        {}
    }
}
