using System;

namespace Brimeto.Ssi.Interfaces.TotalStation {
    /// <summary>
    /// Gives infos about this extension.
    /// </summary>
    static class ExtensionInfo {
        /// <summary>
        /// These are compile-time constants, so code that uses them only sees a change after it is
        /// rebuilt.
        /// </summary>
        internal const string Creator = "Brimeto Inc."; //< Creator of this extension
        internal const string ProductName = "Brimeto Precision SDK"; //< The product name
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc."; //< The copyright
        /// <summary>
        /// Version and FileVersion hold the same string; change both together.
        /// </summary>
        internal const string Version = "2020.2.70.21248"; //< The txt version number
        internal const string FileVersion = "2020.2.70.21248"; //< The file version number 
    }
}
