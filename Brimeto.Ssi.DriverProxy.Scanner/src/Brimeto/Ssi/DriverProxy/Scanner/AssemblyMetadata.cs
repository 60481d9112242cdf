namespace Brimeto.Ssi.DriverProxy.Scanner
{
    /// <summary>
    /// These constants repeat the assembly attributes, so a version or name change must update both
    /// files together.
    /// </summary>
    internal static class AssemblyMetadata
    {
        internal const string Company = "Brimeto Inc.";
        internal const string ProductName = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";
        internal const string ProductVersion = "2020.2.70.21248";
        internal const string FileVersion = "2020.2.70.21248";
    }
}
