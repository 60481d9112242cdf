using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Thrown when the current target configuration is set to unknown.
    /// </summary>
    public class NoTargetConfiguredException : SsiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoTargetConfiguredException"/> class.
        /// </summary>
        public NoTargetConfiguredException() : this("No target configured")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoTargetConfiguredException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public NoTargetConfiguredException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoTargetConfiguredException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public NoTargetConfiguredException(string message, Exception inner)
            : base(message, 0, inner)
        {
        }
    }
}
