namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    using Brimeto.Ssi.Interfaces.Vision.Property;

    /// <summary>
    /// Implementation of IImagePropertyExposureCompensation.
    /// </summary>
    public class ImagePropertyExposureCompensation : IImagePropertyExposureCompensation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImagePropertyExposureCompensation" /> class with the specified new exposure value.
        /// </summary>
        /// <param name="eValue">the new exposure value.</param>
        public ImagePropertyExposureCompensation(double eValue)
        {
            // Any double is accepted, including negative values and NaN.
            ExposureValue = eValue;
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag identifying this property as ExposureCompensation.
            get { return ImagingPropertyType.ExposureCompensation; }
        }

        /// <summary>
        /// Gets the exposure compensation.
        /// </summary>
        /// <value>
        /// The exposure value.
        /// </value>
        public double ExposureValue { get; private set; }
    }
}
