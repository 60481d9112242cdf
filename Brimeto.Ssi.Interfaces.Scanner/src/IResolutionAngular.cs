using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Defines the angular-based resolution property, where a minimum or maximum angular interval is supported.
    /// </summary>
    public interface IResolutionAngular : IScanResolution, IEquatable<IScanResolution>
    {
        /// <summary>
        /// Gets or sets the angular interval in radian for a angular resolution property set.
        /// </summary>
        SphericalAngles IntervalInRadian { get; set; }

        /// <summary>
        /// Gets the minimum angular interval in radian for a angular resolution property set.
        /// </summary>
        SphericalAngles ResolutionMin { get; }

        /// <summary>
        /// Gets the maximum angluar interval in radian for angular resolution property set.
        /// </summary>
        SphericalAngles ResolutionMax { get; }
    }
}
