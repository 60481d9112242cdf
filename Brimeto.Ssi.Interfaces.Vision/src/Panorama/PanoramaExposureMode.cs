namespace Brimeto.Ssi.Interfaces.Vision.Panorama
{
    /// <summary>
    /// Exposure modes of the camera during a panorama capturing.
    /// </summary>
    public enum PanoramaExposureMode
    {
        /// <summary>
        /// Automatic exposure over the hole capturing process.
        /// </summary>
        Auto,

        /// <summary>
        /// Fixed exposure over the hole capturing process.
        /// </summary>
        Fixed,
    }
}
