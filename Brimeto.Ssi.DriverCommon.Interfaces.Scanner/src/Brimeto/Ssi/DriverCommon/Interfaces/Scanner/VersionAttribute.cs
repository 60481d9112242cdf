/*
 * Defines an assembly-level attribute, allowed at most once per assembly, that holds a version
 * string fixed at construction.
 */
using System;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    /// <summary>
    /// Assembly Version Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    internal class VersionAttribute : Attribute
    {
        private string _version;
        public VersionAttribute(string version)
        {
            // Null is rejected up front, so Version is never null afterwards.
            if (version == null)
                throw new ArgumentNullException("version");
            Version = version;
        }

        public string Version
        {
            get { return _version; }
            private set { _version = value; }
        }
    }
}
