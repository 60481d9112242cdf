using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    /// <summary>
    /// Driver implementation of IImagePropertyJpegSettings
    /// </summary>
    public class ImagePropertyJpegSettings : IImagePropertyJpegSettings
    {
        /// <summary>
        /// Constructor for a JPEG Image Property
        /// </summary>
        /// <param name="quality">JPEG quality</param>
        public ImagePropertyJpegSettings(double quality)
        {
            // The value is stored as given, with no range check, so any double, including negative
            // or above 100, is kept.
            Quality = quality;
        }

        /// <summary>
        /// Gets the image property type
        /// </summary>
        public ImagingPropertyType ImagingPropertyType
        {
            // Fixed per class, so a consumer can pick the right property interface by this tag
            // alone.
            get { return ImagingPropertyType.JpegSettings; }
        }
        /// <summary>
        /// Gets the JPEG image quality percentage
        /// </summary>
        public double Quality { get; private set; }
    }
}
