using System.IO;

namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Defines members for an image capture.
    /// <para>Permits to access the captured image stream, properties and metadata like calibration properties and settings.</para>
    /// </summary>
    public interface IImageCapture : IImagePropertyCapture
    {
        /// <summary>
        /// Returns the image stream.
        /// </summary>
        Stream Stream { get; }

        /// <summary>
        /// Returns the width of the image [in px]
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Returns the height of the image [in px]
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Returns the format of the image.
        /// </summary>
        ImageFormatType Format { get; }
    }
}
