using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Type of locking mode in 360 degree target.
    /// </summary>
    public enum Prism360DegreeTargetLockMode
    {
        /// <summary>
        /// Target lock mode is active.
        /// </summary>
        Active,

        /// <summary>
        /// Target lock mode is short range optimization.
        /// </summary>
        ShortRangeOptimization
    }

    /// <summary>
    /// Target interface for a 360 degree prism target with sizes.
    /// </summary>
    public interface IPrism360DegreeTarget : IPrismWithSizeTarget
    {

        /// <summary>
        /// Gets or sets the lock mode of the 360 degree target used with this instrument.
        /// </summary>
        /// <value>The lock mode.</value>
        Prism360DegreeTargetLockMode TargetLockMode { get; set; }

        /// <summary>
        /// Gets a list of supported lock modes for the instrument.
        /// </summary>
        /// <returns>List of target lock modes supported.</returns>
        IEnumerable<Prism360DegreeTargetLockMode> ListSupportedTargetLockModes();
    }
}
