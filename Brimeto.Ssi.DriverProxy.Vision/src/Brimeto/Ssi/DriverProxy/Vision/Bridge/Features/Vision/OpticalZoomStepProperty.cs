using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Image property optical zoom step.
    /// </summary>
    internal class OpticalZoomStepProperty : ImagingPropertyBase, IImagePropertyOpticalZoomStep
    {
        /// <summary>
        ///     Construct OpticalZoomStepProperty. 
        /// </summary>
        /// <param name="proxy"></param>
        public OpticalZoomStepProperty(IImagingPropertyProxy proxy) : base(proxy) { }

        /// <summary>
        /// Read from the proxy on every access; nothing is cached.
        /// </summary>
        public int ZoomStep { get { return IImagingPropertyProxy.getImagePropertyOpticalZoomStep(ProxyObject).getZoomStep(); } }
    }
}
