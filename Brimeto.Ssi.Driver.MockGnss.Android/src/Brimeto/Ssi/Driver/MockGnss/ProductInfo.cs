/*
 * Supplies build metadata as constant strings, plus an assembly-level attribute that carries a
 * version string. ProductVersionAttribute checks its version once in the constructor. After that
 * the value is read-only, because the setter is private. In ProductInfo, ProductVersion is defined
 * as AssemblyVersion.
 */
using System;

namespace Brimeto.Ssi.Driver.MockGnss
{
    /// <summary>
    /// This attribute is applied to an assembly to provide the built version.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    internal class ProductVersionAttribute : Attribute
    {
        private string _version;

        public ProductVersionAttribute(string version)
        {
            // Null is rejected before assignment, so Version is never null. An empty string is
            // still accepted.
            if (version == null) { throw new ArgumentNullException("version"); }
            Version = version;
        }

        public string Version
        {
            get
            {
                return _version;
            }
            // The setter is private, so only the constructor assigns the value, after the null
            // check.
            private set
            {
                _version = value;
            }
        }
    }

    internal static class ProductInfo
    {
        internal const string Company = "Brimeto Inc.";
        internal const string Product = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";
        internal const string AssemblyVersion = "2020.2.70.21248";
        /// <summary>
        /// This aliases AssemblyVersion, so changing that string changes both values.
        /// </summary>
        internal const string ProductVersion = AssemblyVersion;
    }
}
