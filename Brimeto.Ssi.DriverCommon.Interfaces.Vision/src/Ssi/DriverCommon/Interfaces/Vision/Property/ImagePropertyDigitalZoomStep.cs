namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of IImagePropertyDigitalZoomStep.
    /// </summary>
    public class ImagePropertyDigitalZoomStep : IImagePropertyDigitalZoomStep
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImagePropertyDigitalZoomStep" /> class with the specified zoomStep.
        /// </summary>
        /// <param name="zoomStep">The actual zoom step.</param>
        public ImagePropertyDigitalZoomStep(int zoomStep)
        {
            // Any int is stored, with no bounds check against the steps a camera supports.
            ZoomStep = zoomStep;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as DigitalZoomStep.
            get { return ImagingPropertyType.DigitalZoomStep; }
        }

        /// <summary>
        /// Gets the actual zoom step of the image
        /// </summary>
        /// <value>
        /// The zoom step.
        /// </value>
        public int ZoomStep { get; private set; }

    }
}
