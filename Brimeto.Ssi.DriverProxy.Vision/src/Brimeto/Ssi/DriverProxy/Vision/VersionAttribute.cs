/*
 * Assembly-level attribute, allowed once per assembly, that records a version string.
 */
using System;
using System.Runtime.CompilerServices;

namespace Brimeto.Ssi.DriverProxy.Vision
{
    [System.AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    internal class VersionAttribute : Attribute
    {
        public VersionAttribute(string version)
        {
            // A null version throws ArgumentNullException.
            this.Version = version ?? throw new ArgumentNullException(nameof(version));
        }

        public string Version { get; private set; }
    }
}
