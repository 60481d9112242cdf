using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Defines the time-based resolution.
    /// </summary>
    public interface IResolutionTimeBased : IScanResolution, IEquatable<IScanResolution>
    {
        /// <summary>
        /// Gets or sets the time limit defining the scanning resolution time-based property set.
        /// </summary>
        TimeSpan TimeLimit { get; set; }

        /// <summary>
        /// Gets the minimum time limit defining the scanning resolution time-based property set.
        /// </summary>
        TimeSpan TimeLimitMin { get; }

        /// <summary>
        /// Gets the maximum time limit defining the scanning resolution time-based property set.
        /// </summary>
        TimeSpan TimeLimitMax { get; }
    }
}
