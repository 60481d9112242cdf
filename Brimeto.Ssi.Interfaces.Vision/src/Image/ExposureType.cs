namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Exposure modes of the camera. 
    /// </summary>
    public enum ExposureType
    {
        /// <summary>
        /// Automatic calculation of exposure time by the cameras firmware.
        /// </summary>
        Automatic,

        /// <summary>
        /// Exposure can be changed by proper method calls.
        /// </summary>
        Manual,
    }
}
