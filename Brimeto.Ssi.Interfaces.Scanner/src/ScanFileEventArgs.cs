using System;
using Brimeto.Ssi.Interfaces.Files;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Contains the event data for the <see cref="ISsiScanner.ScanFile"/> event.
    /// </summary>
    public class ScanFileEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes the event data with no initial information.
        /// </summary>
        public ScanFileEventArgs()
        {
        }

        /// <summary>
        /// Initializes the event data with scan file information.
        /// </summary>
        /// <param name="scanFileInfo">File information object that contains information about
        /// a recently scanned file.</param>
        public ScanFileEventArgs(IFileInfo scanFileInfo)
        {
            // The parameterless constructor leaves ScanFileInfo null, so handlers must allow for
            // that. The stored type is IFileInfo, so the members of IScanFileInfo need a type
            // check first.
            ScanFileInfo = scanFileInfo;
        }

        /// <summary>
        /// Gets the file information.
        /// </summary>
        /// <value>File information object that contains information about the recently scanned file.</value>
        public IFileInfo ScanFileInfo { get; private set; }
    }
}
