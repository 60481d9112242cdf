namespace Brimeto.Ssi.Interfaces.Vision.Focus
{
    /// <summary>
    /// Mode of the auto focus.
    /// </summary>
    public enum FocusMode
    {
        /// <summary>
        /// Focus motor is in manual mode and can be positioned by the proper commands.
        /// </summary>
        Manual = 0,

        /// <summary>
        /// Focus motor in automatic mode is positioned by the cameras firmware.
        /// </summary>
        Automatic = 1,
    }
}
