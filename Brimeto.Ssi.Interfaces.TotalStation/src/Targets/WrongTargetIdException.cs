namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Thrown if the specified target ID is not available on the device.
    /// </summary>
    public class WrongTargetIdException : SsiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WrongTargetIdException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public WrongTargetIdException(string message)
            : base(message)
        {
        }
    }
}
