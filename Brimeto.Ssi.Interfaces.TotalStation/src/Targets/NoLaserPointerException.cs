namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Thrown if the laser pointer is off.
    /// </summary>
    public class NoLaserPointerException : TargetNotSupportedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoLaserPointerException"/> class.
        /// </summary>
        public NoLaserPointerException() : base("Laser pointer must be enabled.")
        {
        }
    }
}
