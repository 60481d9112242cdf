namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// List scanning states.
    /// </summary>
    public enum ScanState
    {
        /// <summary>
        /// Scanner is idle.
        /// </summary>
        Idle,

        /// <summary>
        /// Scanner has got scan command, and is in the process of starting.
        /// </summary>
        Starting,

        /// <summary>
        /// Scanner is running.
        /// </summary>
        Running,

        /// <summary>
        /// Scanner is in the process of post processing, which should then lead to Idle.
        /// </summary>
        PostProcessing,

        /// <summary>
        /// Scanner is suspending due to a suspend command ("keep scan open").
        /// </summary>
        Suspending,

        /// <summary>
        /// Scanner is suspended, which is in response to a suspend command.
        /// </summary>
        Suspended,

        /// <summary>
        /// Scanner is resuming a scan.
        /// </summary>
        Resuming,

        /// <summary>
        /// Scanner has gotten a stop command and is stopping.
        /// </summary>
        Stopping,

        /// <summary>
        /// Scanner is scanning and no point has come in yet.
        /// </summary>
        Scanning,

        /// <summary>
        /// Scanner is scanning and points are coming in.
        /// </summary>
        Measuring,

        /// <summary>
        /// Scanner has stopped on a stop command and all results have been fired.
        /// </summary>
        Completed
    }
}
