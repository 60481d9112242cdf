using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    /// <summary>
    /// Driver implementation of IImagePropertySlopeDistance
    /// </summary>
    public class ImagePropertySlopeDistance : IImagePropertySlopeDistance
    {
        /// <summary>
        /// Constructor for a Slope Distance property
        /// </summary>
        /// <param name="slopeDistance">Slope distance</param>
        public ImagePropertySlopeDistance(double slopeDistance)
        {
            // Kept exactly as passed, with no unit conversion and no check for negative, zero, NaN
            // or infinite values.
            SlopeDistance = slopeDistance;
        }

        /// <summary>
        /// Gets the image property payload type
        /// </summary>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant per class; consumers switching on this tag expect an
            // IImagePropertySlopeDistance behind it.
            get { return ImagingPropertyType.SlopeDistance; }
        }
        /// <summary>
        /// Gets the slope distance (slant range)
        /// </summary>
        public double SlopeDistance { get; private set; }
    }
}
