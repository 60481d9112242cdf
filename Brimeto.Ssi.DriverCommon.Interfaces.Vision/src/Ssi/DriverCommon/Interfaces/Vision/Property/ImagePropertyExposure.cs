namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Image;
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of IImagePropertyExposure.
    /// </summary>
    public class ImagePropertyExposure : IImagePropertyExposure
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ImagePropertyExposure" />  class with the specified new image exposure.
        /// </summary>
        /// <param name="exposure">The new image exposure.</param>
        public ImagePropertyExposure(IExposure exposure)
        {
            // Holds the reference passed in, so later changes to a mutable IExposure would show
            // through; null is accepted.
            Exposure = exposure;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as Exposure.
            get { return ImagingPropertyType.Exposure; }
        }

        /// <summary>
        /// Gets the exposure image is taken with.
        /// </summary>
        public IExposure Exposure { get; private set; }
    }
}
