namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Defines the members for the jpeg image format.
    /// </summary>
    public interface IImageFormatJpeg : IImageFormat
    {
        /// <summary>
        /// Returns or sets the jpeg quality.
        /// </summary>
        double Quality { get; set; }
    }
}
