using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Defines the spatial resolution.
    /// </summary>
    public interface IResolutionSpatial : IScanResolution, IEquatable<IScanResolution>
    {
        /// <summary>
        /// Gets or sets the spatial interval in meters for a spatial resolution property set.
        /// </summary>
        double IntervalInMeter { get; set; }

        /// <summary>
        /// Gets the minimum spatial interval in meters for a spatial resolution property set.
        /// </summary>
        double ResolutionMin { get; }

        /// <summary>
        /// Gets the maximum spatial interval in meters for a spatial resolution property set.
        /// </summary>
        double ResolutionMax { get; }
    }
}
