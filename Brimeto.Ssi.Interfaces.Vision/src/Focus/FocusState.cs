namespace Brimeto.Ssi.Interfaces.Vision.Focus
{
    /// <summary>
    /// State of the focus motor.
    /// </summary>
    public enum FocusState
    {
        /// <summary>
        /// The focus motor is currently not moving.
        /// </summary>
        Idle = 0,

        /// <summary>
        /// The focus motor is currently in moving.
        /// </summary>
        Focusing = 1,
    }
}
