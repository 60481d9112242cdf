using System.Reflection;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Android
{
    /// <summary>
    /// Internal constants, so only code inside this assembly can read these values.
    /// </summary>
    static class AssemblyInfo
    {
        internal const string Copyright = @"Copyright (c) 2020, Brimeto Inc.";
        internal const string FileVersion = @"2020.2.70.21248";
        /// <summary>
        /// Each of the four parts must stay at or below 65534; 21248 fits.
        /// </summary>
        internal const string AssemblyVersion = @"2020.2.70.21248";
        internal const string Company = @"Brimeto Inc.";
        internal const string Product = @"Brimeto Precision SDK";
    }
}
