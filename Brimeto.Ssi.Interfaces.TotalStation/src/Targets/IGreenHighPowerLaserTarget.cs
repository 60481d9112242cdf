namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Digital level green high power laser mode.
    /// </summary>
    public enum GreenHighPowerLaserMode
    {
        /// <summary>
        /// Off
        /// </summary>
        Off,

        /// <summary>
        /// Power level low.
        /// </summary>
        Low,

        /// <summary>
        /// Power level high.
        /// </summary>
        High
    }

    /// <summary>
    /// Possible values for current state of green high power laser.
    /// </summary>
    public enum GreenHighPowerLaserState
    {
        /// <summary>
        /// Ok
        /// </summary>
        Ok,

        /// <summary>
        /// System is not safe due to overheating, but system waits for better conditions.
        /// </summary>
        Overheat,

        /// <summary>
        /// System is in shut down state due to to high temperatures. This means that normal operation mode is not possible 
        /// and the device is in protection mode to allow it to cool down.
        /// </summary>
        OverheatShutdown,

        /// <summary>
        /// System has an internal error. Maybe a service is necessary.
        /// </summary>
        Service
    }

    /// <summary>
    /// Class holding the configuration for green high power laser target.
    /// </summary>
    public interface IGreenHighPowerLaserTarget : ITarget
    {
        /// <summary>
        /// Gets or sets value that set the laser mode.
        /// </summary>
        /// <value>Target laser mode.</value>
        GreenHighPowerLaserMode LaserMode { get; set; }

        /// <summary>
        /// Gets or sets value that set target distance in meter.
        /// </summary>
        /// <value>Target distance.</value>
        double Distance { get; set; }

        /// <summary>
        /// Gets value that gets describes current device state.
        /// </summary>
        /// <value>Current device state.</value>
        GreenHighPowerLaserState State { get; }
    }
}
