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
        ImageProperty        
    }
}
