namespace Brimeto.Ssi.Interfaces.Vision.Panorama
{
    /// <summary>
    /// State of panorama capturing.
    /// </summary>
    public enum PanoramaState
    {
        /// <summary>
        /// Camera is currently not capturing a panorama.
        /// </summary>
        NotRunning,

        /// <summary>
        /// Camera is currently capturing a panorama.
        /// </summary>
        Running,
    }
}
