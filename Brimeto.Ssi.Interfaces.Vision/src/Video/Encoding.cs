namespace Brimeto.Ssi.Interfaces.Vision.Video
{
    /// <summary>
    /// Encoding of a video stream.
    /// </summary>
    public enum Encoding
    {
        /// <summary>
        /// The video stream is not encoded.
        /// </summary>
        None = 0,

        /// <summary>
        /// The video stream is H264 encoded.
        /// </summary>
        H264 = 1,
    }
}
