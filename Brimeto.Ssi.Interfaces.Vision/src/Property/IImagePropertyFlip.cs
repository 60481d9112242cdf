using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Flip property of a captured image.
    /// </summary>
    public interface IImagePropertyFlip : IImagingProperty
    {
        /// <summary>
        /// Returns the flip type.
        /// </summary>
        FlipType FlipType { get; }
    }
}
