namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Provides constant values used in this assembly.
    /// </summary>
    internal static class ScanningConstants
    {
        /// <summary>
        /// This interface assembly product version string safe to use in all places.
        /// </summary>
        internal const string Version = "2020.2.70.21248";

        /// <summary>
        /// This interface assembly copyright string safe to use in all places.
        /// </summary>
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";

        /// <summary>
        /// This interface assembly name string safe to use in all places.
        /// </summary>
        internal const string Product = "Brimeto Precision SDK";

        /// <summary>
        /// This interface assembly company name string safe to use in all places.
        /// </summary>
        internal const string Company = "Brimeto Inc.";

        /// <summary>
        /// This interface assembly AssemblyFileVersion string safe to use in all places.
        /// </summary>
        internal const string AssemblyFileVersion = Version;
    }
}
