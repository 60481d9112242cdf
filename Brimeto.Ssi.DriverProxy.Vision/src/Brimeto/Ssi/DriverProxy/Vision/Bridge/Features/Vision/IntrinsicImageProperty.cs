using Brimeto.ContractsProxy.Bridge;

using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Describes the image area taken from the camera sensor.
    /// </summary>
    internal class IntrinsicImageProperty : ImagingPropertyBase, IImagePropertyIntrinsicImage
    {
        /// <summary>
        /// Image size and sensor source area are all read from this wrapper.
        /// </summary>
        private readonly ImageProperty _imageProperty;

        /// <summary>
        /// The contract property is read from the proxy once, here, to build the wrapper.
        /// </summary>
        public IntrinsicImageProperty(IImagePropertyIntrinsicImageProxy proxy) : base(proxy)
        {
            _imageProperty = new ImageProperty(IImagePropertyIntrinsicImageProxy.getContractProperty(proxy));
        }

        /// <summary>
        /// Width of the image in pixel.
        /// </summary>
        public int ImageWidth => _imageProperty.ImageWidth;

        /// <summary>
        /// Height of the image in pixel.
        /// </summary>
        public int ImageHeight => _imageProperty.ImageHeight;

        /// <summary>
        /// First sensor column used for the image.
        /// </summary>
        public int SourceColumnInPixel => _imageProperty.SourceColumnInPixel;

        /// <summary>
        /// First sensor row used for the image.
        /// </summary>
        public int SourceRowInPixel => _imageProperty.SourceRowInPixel;

        /// <summary>
        /// Width of the sensor area used for the image.
        /// </summary>
        public int SourceWidthInPixel => _imageProperty.SourceWidthInPixel;

        /// <summary>
        /// Height of the sensor area used for the image.
        /// </summary>
        public int SourceHeightInPixel => _imageProperty.SourceHeightInPixel;

        /// <summary>
        /// Refreshes the base and then the wrapper, keeping image size and source area current.
        /// </summary>
        public override void UpdateFromProxy()
        {
            base.UpdateFromProxy();
            // Dropping this leaves all six getters on their construction-time values.
            _imageProperty.UpdateFromProxy();
        }
    }
}
