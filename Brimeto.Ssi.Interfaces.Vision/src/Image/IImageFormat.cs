namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Defines the members for the image format.
    /// </summary>
    public interface IImageFormat
    {
        /// <summary>
        /// Returns the image format.
        /// </summary>
        ImageFormatType FormatType { get; }
    }
}
