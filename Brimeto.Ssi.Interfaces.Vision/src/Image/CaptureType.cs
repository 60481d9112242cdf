namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Type of image capturing.
    /// </summary>
    public enum CaptureType
    {
        /// <summary>
        /// ImageProperty captures carry properties and metadata but not the raw image stream.
        /// </summary>
        Image,
        ImageProperty,

        /// <summary>
        /// Other name of <see cref="ImageProperty"/>, as its callers write it.
        /// </summary>
        PropertiesOnly = ImageProperty
    }
}
