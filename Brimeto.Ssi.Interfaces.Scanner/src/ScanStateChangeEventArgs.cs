using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Contains the event data for scanning state change.
    /// </summary>
    public class ScanStateChangeEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the state value containing the state of scanning.
        /// </summary>
        /// <value>The current ScanState.</value>
        public ScanState State { get; private set; }

        /// <summary>
        /// Construct an event argument for a scanning state change event.
        /// </summary>
        /// <param name="state">The current ScanState.</param>
        public ScanStateChangeEventArgs(ScanState state)
        {
            // No check is made. Any ScanState value is stored as given, including an integer cast
            // to the enum that names no member.
            State = state;
        }
    }
}
