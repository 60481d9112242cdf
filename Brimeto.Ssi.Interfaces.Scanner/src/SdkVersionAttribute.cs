using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Marks an assembly with a version string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    internal class SdkVersionAttribute : Attribute
    {
        /// <summary>
        /// Initializes the attribute with a version string.
        /// </summary>
        /// <param name="version">The version string.</param>
        public SdkVersionAttribute(string version)
        {
            // Null is refused. AllowMultiple = false allows only one such version per assembly.
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }

            Version = version;
        }

        /// <summary>
        /// Gets the version string.
        /// </summary>
        public string Version { get; private set; }
    }
}
