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

        /// <summary>
        /// Raw values as integers from millimetres, and as floating-point numbers.
        /// </summary>
        IntFromMm,
        Float,

        /// <summary>
        /// Other names of the formats above, as their callers write them.
        /// </summary>
        IFT_Jpeg = Jpeg,
        IFT_Bmp = Bmp,
        IFT_RgbaPixels32NoHeader = RgbaPixels32NoHeader,
        IFT_RGB_Tiff = RGB_Tiff,
        IFT_Raw = Raw,
        IFT_H264 = H264,
    }
}
