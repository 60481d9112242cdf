using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// White balance property of a captured image.
    /// </summary>
    public interface IImagePropertyWhiteBalance : IImagingProperty
    {
        /// <summary>
        /// Returns the white balance type.
        /// </summary>
        WhiteBalanceType WhiteBalanceType { get; }
    }
}
