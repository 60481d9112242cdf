/*
 * Exposes the driver's optical-zoom capture parameter through the general, image, panoramic and
 * video capture-parameter interfaces. Each member passes the held ICaptureParameterProxy to
 * getCaptureParameterOpticalZoom on every call and forwards the int or double result unchanged, so
 * nothing is cached or converted here.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    internal class OpticalZoomParameter : Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterOpticalZoom, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IGeneralCaptureParameter, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IImageCaptureParameter, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameter, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IVideoCaptureParameter, Brimeto.Ssi.DriverProxy.Common.Bridge.IProxyObjectHolder<Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy>
    {
        /// <summary>
        /// Driver parameter handle set by the constructor through the private ProxyObject setter.
        /// </summary>
        private Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy proxyObject;
        public OpticalZoomParameter(Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy proxy)
        {
            ProxyObject = proxy;
        }

        public Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType Type
        {
            get
            {
                return Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType.OpticalZoom;
            }
        }

        /// <summary>
        /// Read from the driver on each access rather than stored, so it follows whatever step
        /// count the driver reports now.
        /// </summary>
        public int NumberOfSteps
        {
            get
            {
                return Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterOpticalZoom(ProxyObject).getNumberOfSteps();
            }
        }

        /// <summary>
        /// The setter passes the value straight to setZoomStep, without checking it against
        /// NumberOfSteps here.
        /// </summary>
        public int ZoomStep
        {
            get
            {
                return Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterOpticalZoom(ProxyObject).getZoomStep();
            }
            set
            {
                Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterOpticalZoom(ProxyObject).setZoomStep(value);
            }
        }

        /// <summary>
        /// Takes any step number rather than the current ZoomStep, so a caller can ask for the
        /// magnification of a step before moving to it.
        /// </summary>
        public double GetMagnification(int zoomStep)
        {
            return Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterOpticalZoom(ProxyObject).getMagnification(zoomStep);
        }

        public Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy ProxyObject
        {
            get
            {
                return this.proxyObject;
            }
            private set
            {
                this.proxyObject = value;
            }
        }

        /// <summary>
        /// Does nothing, as no driver value is stored in this class.
        /// </summary>
        public void UpdateFromProxy()
        {
        }
    }
}
