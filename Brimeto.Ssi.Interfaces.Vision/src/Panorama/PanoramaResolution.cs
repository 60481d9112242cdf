namespace Brimeto.Ssi.Interfaces.Vision.Panorama
{
    /// <summary>
    /// Resolution of panoramas..
    /// </summary>
    public enum PanoramaResolution
    {
        /// <summary>
        /// Low resolution panoramas.
        /// </summary>
        Coarse,

        /// <summary>
        /// Medium resolution panoramas.
        /// </summary>
        Medium,

        /// <summary>
        /// High resolution panoramas.
        /// </summary>
        Fine,
    }
}
