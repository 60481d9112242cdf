namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// List possible resolution types.
    /// </summary>
    public enum ResolutionType
    {
        /// <summary>
        /// Scan-resolution defined by angular interval (horizontal and vertical).
        /// </summary>
        Angular,

        /// <summary>
        /// Scan-resolution defined by spatial interval between scanned points in meters.
        /// </summary>
        Spatial,

        /// <summary>
        /// Scan-resolution defined by preset level for angles.
        /// </summary>
        PresetAngles,

        /// <summary>
        /// Scan-resolution defined by preset level for spatials.
        /// </summary>
        PresetSpatials,

        /// <summary>
        /// Scan-resolution defined by a scanning time limit.
        /// </summary>
        TimeBased,

        /// <summary>
        /// Scan-resolution defined by measurement frequency and scanning vertical speed.
        /// </summary>
        Speed,

        /// <summary>
        /// Scan-resolution defined by measurement frequency preset and scanning vertical speed.
        /// </summary>
        PresetSpeed,

        /// <summary>
        /// Other names of the preset resolutions, as their callers write them.
        /// </summary>
        AngularPreset = PresetAngles,
        Preset = PresetAngles,
        SpeedPreset = PresetSpeed
    }
}
