using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Image property digital zoom step.
    /// </summary>
    internal class DigitalZoomStepProperty : ImagingPropertyBase, IImagePropertyDigitalZoomStep
    {
        /// <summary>
        ///     Construct DigitalZoomStepProperty. 
        /// </summary>
        /// <param name="proxy"></param>
        public DigitalZoomStepProperty(IImagingPropertyProxy proxy) : base(proxy) { }

        /// <summary>
        /// Read from the proxy on every access; nothing is cached.
        /// </summary>
        public int ZoomStep { get { return IImagingPropertyProxy.getImagePropertyDigitalZoomStep(ProxyObject).getZoomStep(); } }
    }
}
