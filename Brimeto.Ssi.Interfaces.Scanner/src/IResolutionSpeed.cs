using System;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Defines the speed-based resolution property.
    /// </summary>
    public interface IResolutionSpeed : IScanResolution, IEquatable<IScanResolution>
    {
        /// <summary>
        /// Gets or sets the scanning vertical speed in meters per second for a speed resolution property set.
        /// </summary>
        double VerticalSpeed { get; set; }

        /// <summary>
        /// Gets the minimum scanning vertical speed in meters per second for a speed resolution property set.
        /// </summary>
        double VerticalSpeedMin { get; }

        /// <summary>
        /// Gets the maximum scanning vertical speed in meters per second for a speed resolution property set.
        /// </summary>
        double VerticalSpeedMax { get; }

        /// <summary>
        /// Gets or sets the scan-resolution frequency in see-step points per second.
        /// </summary>
        double Frequency { get; set; }

        /// <summary>
        /// Gets the minimum scan-resolution frequency in see-step points per second.
        /// </summary>
        double FrequencyMin { get; }

        /// <summary>
        /// Gets the maximum scan-resolution frequency in see-step points per second.
        /// </summary>
        double FrequencyMax { get; }
    }
}
