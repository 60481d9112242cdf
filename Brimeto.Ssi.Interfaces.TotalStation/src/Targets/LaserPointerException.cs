namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Thrown if the laser pointer is on.
    /// </summary>
    public class LaserPointerException : TargetNotSupportedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LaserPointerException"/> class.
        /// </summary>
        public LaserPointerException() : base("Laser pointer has to be disabled.")
        {
        }
    }
}
