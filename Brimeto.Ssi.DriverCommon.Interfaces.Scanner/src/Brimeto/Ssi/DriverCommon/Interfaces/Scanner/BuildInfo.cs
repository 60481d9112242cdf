namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    internal static class BuildInfo
    {
        internal const string CompanyName = "Brimeto Inc.";
        internal const string ProductName = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";
        internal const string FileVersion = "2020.2.70.21248";
        internal const string ProductVersion = "2020.2.70.21248";
    }
}
