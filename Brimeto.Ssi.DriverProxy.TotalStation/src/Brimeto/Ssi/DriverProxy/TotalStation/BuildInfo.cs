using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Compile-time build details; as constants they are copied into every caller when it is built.
    /// </summary>
    internal static class BuildInfo
    {
        internal const string Company = "Brimeto Inc.";

        internal const string Product = "Brimeto Precision SDK";

        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";

        internal const string Version = "2020.2.70.21248";

        internal const string FileVersion = "2020.2.70.21248";
    }
}
