namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Thrown when a action for a target is not supported.
    /// </summary>
    public class TargetNotSupportedException : SsiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetNotSupportedException"/> class.
        /// </summary>
        public TargetNotSupportedException() : this("Target does not support the desired action.")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetNotSupportedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public TargetNotSupportedException(string message)
            : base(message)
        {
        }
    }
}
