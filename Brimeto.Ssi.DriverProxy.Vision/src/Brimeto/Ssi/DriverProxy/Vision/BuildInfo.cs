using System.Reflection;

[assembly: AssemblyCompany(Brimeto.Ssi.DriverProxy.Vision.BuildInfo.Company)]
[assembly: AssemblyProduct(Brimeto.Ssi.DriverProxy.Vision.BuildInfo.Product)]
[assembly: AssemblyCopyright(Brimeto.Ssi.DriverProxy.Vision.BuildInfo.Copyright)]
[assembly: AssemblyVersion(Brimeto.Ssi.DriverProxy.Vision.BuildInfo.ProductVersion)]
[assembly: AssemblyFileVersion(Brimeto.Ssi.DriverProxy.Vision.BuildInfo.FileVersion)]

namespace Brimeto.Ssi.DriverProxy.Vision
{
    /// <summary>
    /// Attribute arguments must be compile-time constants, so these members must stay const, not
    /// static readonly.
    /// </summary>
    internal static class BuildInfo
    { 
        internal const string Company = "Brimeto Inc.";
	    internal const string Product = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";
        /// <summary>
        /// Sets the assembly identity version; FileVersion below only labels the file.
        /// </summary>
        internal const string ProductVersion = "2020.2.70.21248";
        internal const string FileVersion = "2020.2.70.21248";
    }
}
