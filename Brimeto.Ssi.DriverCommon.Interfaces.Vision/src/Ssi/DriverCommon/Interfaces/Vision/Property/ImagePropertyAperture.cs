namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of IImagePropertyAperture.
    /// </summary>
    public class ImagePropertyAperture : IImagePropertyAperture
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImagePropertyAperture" /> class with the specified F-number.
        /// </summary>
        /// <param name="focalNumber">The new F-number.</param>
        public ImagePropertyAperture(double focalNumber)
        {
            // No check is made that the F-number is positive.
            FocalNumber = focalNumber;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as Aperture.
            get { return ImagingPropertyType.Aperture; }
        }

        /// <summary>
        /// Gets the focal number of the image
        /// </summary>
        /// <value>
        /// The focal number.
        /// </value>
        public double FocalNumber { get; private set; }

    }
}
