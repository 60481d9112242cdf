using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Property
{
    /// <summary>
    /// Driver implementation of IImagePropertyWhiteBalance
    /// </summary>
    public class ImagePropertyWhiteBalance : IImagePropertyWhiteBalance
    {
        /// <summary>
        /// Constructor for the White Balance Property
        /// </summary>
        /// <param name="whiteBalanceType">White Balance type</param>
        public ImagePropertyWhiteBalance(WhiteBalanceType whiteBalanceType)
        {
            // Any enum value is accepted, including one outside the declared members, since C#
            // enums do not check casts.
            WhiteBalanceType = whiteBalanceType;
        }
        /// <summary>
        /// Gets the Image Property Payload type
        /// </summary>
        public ImagingPropertyType ImagingPropertyType
        {
            // Constant tag pairing this class with IImagePropertyWhiteBalance so consumers can
            // switch on it.
            get { return ImagingPropertyType.WhiteBalance; }
        }
        /// <summary>
        /// Gets the type of white balance utilized during the image capture
        /// </summary>
        public WhiteBalanceType WhiteBalanceType { get; private set; }
    }
}
