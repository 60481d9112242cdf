namespace Brimeto.Ssi.Interfaces.Vision.Property
{
    /// <summary>
    /// Jpeg settings property of a captured image.
    /// </summary>
    public interface IImagePropertyJpegSettings : IImagingProperty
    {
        /// <summary>
        /// Returns the jpeg quality.
        /// </summary>
        double Quality { get; }
    }
}
