namespace Brimeto.Ssi.Interfaces.Vision.Properties
{
    internal static class AssemblyConstants
    {
        internal const string Company = "Brimeto Inc.";
        internal const string Product = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";
        /// <summary>
        /// A change here does not reach the assembly attributes, which spell out the same number
        /// themselves.
        /// </summary>
        internal const string Version = "2020.2.70.21248";
        internal const string InformationalVersion = "2020.2.70.21248";
    }
}
