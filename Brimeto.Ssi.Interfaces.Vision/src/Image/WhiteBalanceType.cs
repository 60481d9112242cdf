namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// The type of white balance and hue setting.
    /// </summary>
    public enum WhiteBalanceType : int
    {
        /// <summary>
        /// Automatic calculation and correction of white balance and hue by firmware.
        /// </summary>
        Automatic = 0,

        /// <summary>
        /// Automatic calculation and correction of white balance and hue by firmware.
        /// </summary>
        AutomaticSimple = 1,

        /// <summary>
        /// Stable daylight conditions.
        /// </summary>
        Daylight = 2,
        
        /// <summary>
        /// Cloudy daylight conditions.
        /// </summary>
        Cloudy = 3,

        /// <summary>
        /// Lightbulb conditions.
        /// </summary>
        LightBulb = 4,

        /// <summary>
        /// Neon lamp conditions.
        /// </summary>
        Neon = 5,
    }
}
