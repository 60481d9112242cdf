namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Prism 360° target.
    /// </summary>
    public class DefaultPrism360DegreeTarget : DefaultPrismWithSizeTarget, IPrism360DegreeTarget
    {
        /// <summary>
        /// Backing field for <see cref="ListSupportedTargetLockModes"/>.
        /// </summary>
        private readonly IEnumerable<Prism360DegreeTargetLockMode> _prism360DegreeLockModes;

        /// <summary>
        /// Backing field for <see cref="TargetLockMode"/>.
        /// </summary>
        private Prism360DegreeTargetLockMode _targetLockMode;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrism360DegreeTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s.</param>
        /// <param name="initialWorkingMode">Initial <see cref="WorkingMode"/>.</param>
        /// <param name="targetSize">Size of the target.</param>
        /// <param name="supportedPrism360DegreeLockModes">List of supported <see cref="Prism360DegreeTargetLockMode"/>: "ATR", "Brimeto DR1", "Brimeto DR2".</param>
        /// <param name="initialTargetLockMode">Initial <see cref="Prism360DegreeTargetLockMode"/></param>
        public DefaultPrism360DegreeTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, double targetSize, IEnumerable<Prism360DegreeTargetLockMode> supportedPrism360DegreeLockModes, Prism360DegreeTargetLockMode initialTargetLockMode)
            : base(supportedWorkingModes, initialWorkingMode, targetSize, TargetType.Prism360Degree)
        {
            // The supported list is stored as given, not copied. A null list makes the next line
            // throw, and an empty list rejects every lock mode.
            _prism360DegreeLockModes = supportedPrism360DegreeLockModes;
            TargetLockMode = initialTargetLockMode;
        }

        #region IPrism360DegreeTarget

        /// <summary>
        /// Gets or sets <see cref="Prism360DegreeTargetLockMode"/>.
        /// </summary>
        public Prism360DegreeTargetLockMode TargetLockMode
        {
            get
            {
                return _targetLockMode;
            }

            set
            {
                // Each check makes a full list from the stored enumerable. A lazy sequence is
                // therefore re-evaluated on every set.
                if (!_prism360DegreeLockModes.ToList().Contains(value))
                {
                    throw new ArgumentException("Value is not in list of supported check target ID modes.", "value");
                }

                _targetLockMode = value;
            }
        }

        /// <summary>
        /// Gets all supported <see cref="Prism360DegreeTargetLockMode"/> values.
        /// </summary>
        /// <returns>All supported <see cref="Prism360DegreeTargetLockMode"/> values.</returns>
        public IEnumerable<Prism360DegreeTargetLockMode> ListSupportedTargetLockModes()
        {
            // This returns the same enumerable that was passed to the constructor.
            return _prism360DegreeLockModes;
        }

        #endregion
    }
}
