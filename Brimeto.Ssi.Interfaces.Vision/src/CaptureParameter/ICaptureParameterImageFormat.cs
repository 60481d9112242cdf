using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.CaptureParameter
{
    /// <summary>
    /// Image format capture parameter.
    /// </summary>
    public interface ICaptureParameterImageFormat: IImageCaptureParameter, IPanoramicCaptureParameter
    {
        /// <summary>
        /// Returns all available formats.
        /// </summary>        
        IEnumerable<ImageFormatType> ListSupportedImageFormatTypes();

        /// <summary>
        /// Returns whether or not the format type is uspported.
        /// </summary>
        /// <param name="imageFormatType"> The format to check type.</param>        
        bool IsSupported(ImageFormatType imageFormatType);

        /// <summary>
        /// Returns an image format depends on the type.
        /// </summary>
        /// <param name="type">The type of the format.</param>
        /// <returns>An image format.</returns>
        IImageFormat CreateImageFormat(ImageFormatType type);

        /// <summary>
        /// Sets and returns the image format.
        /// </summary>
        IImageFormat ImageFormat { get; set; }
    }
}
