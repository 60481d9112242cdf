using Brimeto.Ssi;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// Base class for operations that finishes automatically.
    /// </summary>
    /// <remarks>
    /// When overriding use constructor for initialization
    /// and destructor for termination like all other 
    /// constructors and destructors in .net.
    /// This way the number of lock and unlocks for operations
    /// that are used in composition will be minimized.
    /// </remarks>
    public abstract class BaseTsOperation
    {
        /// <summary>
        /// Run cancellation.
        /// </summary>
        public abstract bool Cancel();

        /// <summary>
        /// Destruct method for the operation.
        /// </summary>
        public abstract bool Destroy();

        /// <summary>
        /// Check if operation is finished.
        /// </summary>
        /// <returns>True if operation finished.</returns>
        public abstract bool IsFinished();

        /// <summary>
        /// Wait for operation to finish.
        /// </summary>
        /// <returns>True if operation was successful.</returns>
        public abstract bool WaitForFinish();

        /// <summary>
        /// Check if operation run without error.
        /// </summary>
        /// <remarks>
        /// Must be used after operation completed.
        /// </remarks>
        /// <returns>True if Operation run without error.</returns>
        public abstract bool DidFinishSuccessfully();

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="sensor">Instrument.</param>
        /// <param name="input">Interface used by the operation.</param>
        internal BaseTsOperation(ISensor sensor, ISsiInterface input)
        {
            // The interface argument is not kept here, so derived classes store their own typed
            // reference. Sensor may be null, and TsOperation.IsFinished treats that case as not
            // finished.
            this.Sensor = sensor;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~BaseTsOperation()
        {

        }

        /// <summary>
        /// Instrument.
        /// </summary>
        protected ISensor Sensor { get; set; }
    }
}
