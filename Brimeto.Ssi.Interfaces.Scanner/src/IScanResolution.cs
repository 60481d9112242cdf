using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Describes the general scanning resolution properties.
    /// </summary>
    public interface IScanResolution : IEquatable<IScanResolution>
    {
        /// <summary>
        /// Gets the resolution type defining the current scanning resolution class property.
        /// </summary>
        /// <value><see cref="ResolutionType"/> enumeration.</value>
        ResolutionType ResolutionType { get; }
    }
}
