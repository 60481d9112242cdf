namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Values that specified the format of an image.
    /// </summary>
    public enum ImageFormatType
    {
        /// <summary>
        /// The Jpeg image format.
        /// </summary>
        Jpeg,

        /// <summary>
        /// The bitmap image format.
        /// </summary>
        Bmp,

        /// <summary>
        /// The RGBA32 image format.
        /// </summary>
        RgbaPixels32NoHeader,

        /// <summary>
        /// The TIFF image format.
        /// </summary>
        RGB_Tiff,

        /// <summary>
        /// The RAW image format.
        /// </summary>
        Raw,

        /// <summary>
        /// The H264 image format.
        /// </summary>
        H264,
    }
}
