using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Exposure property of a captured image.
    /// </summary>
    public interface IImagePropertyExposure : IImagingProperty
    {
        /// <summary>
        /// Returns the exposure.
        /// </summary>
        IExposure Exposure { get; }
    }
}
