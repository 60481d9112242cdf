namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// The <see cref="NoTargetException"/> Class.
    /// </summary>
    public class NoTargetException : SsiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoTargetException"/> class.
        /// </summary>
        public NoTargetException(string message) : base(message)
        {
        }
    }
}
