namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// The <see cref="TargetLostException"/> Class.
    /// </summary>
    public class TargetLostException : SsiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetLostException"/> class.
        /// </summary>
        public TargetLostException(string message) : base(message)
        {
        }
    }
}
