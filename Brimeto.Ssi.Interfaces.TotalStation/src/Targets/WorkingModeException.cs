namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Thrown if an operation is not supported in the current <see cref="WorkingMode"/>.
    /// </summary>
    public class WorkingModeException : TargetNotSupportedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingModeException"/> class.
        /// </summary>
        public WorkingModeException()
            : base("Operation is not allowed in current working mode.")
        {
        }
    }
}
