/*
 * Assembly-only attribute, allowed once per assembly, holding a version string given at
 * construction.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.Scanner
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    internal class VersionAttribute : Attribute
    {
        public VersionAttribute(string version)
        {
            // Null is refused here; any other string is stored unchanged.
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }
            Version = version;
        }

        public string Version { get; private set; }
    }
}
