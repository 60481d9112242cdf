namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Prism target with ID.
    /// </summary>
    public class DefaultPrismIdTarget : DefaultPrismAdvancedTarget, IPrismIdTarget
    {
        /// <summary>
        /// Backing field for <see cref="ListSupportedTargetIds"/>.
        /// </summary>
        private readonly IEnumerable<int> _supportedTargetIds;

        /// <summary>
        /// Backing field for <see cref="TargetId" />.
        /// </summary>
        private int _targetId;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismIdTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s: "Standard", "Optimized for long offset mode", "Optimized for short range mode".</param>
        /// <param name="initialWorkingMode"><see cref="WorkingMode"/>.</param>
        /// <param name="supportedTargetIds">List of supported <see cref="TargetId"/> values.</param>
        /// <param name="initialTargetId">Initial <see cref="TargetId" />.</param>
        public DefaultPrismIdTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, IEnumerable<int> supportedTargetIds, int initialTargetId)
            : this(supportedWorkingModes, initialWorkingMode, supportedTargetIds, initialTargetId, TargetType.PrismId)
        {
        }

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismIdTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s: "Standard", "Optimized for long offset mode", "Optimized for short range mode".</param>
        /// <param name="initialWorkingMode"><see cref="WorkingMode"/>.</param>
        /// <param name="supportedTargetIds">List of supported <see cref="TargetId"/> values.</param>
        /// <param name="initialTargetId">Initial <see cref="TargetId" />.</param>
        /// <param name="type">Target type.</param>
        internal DefaultPrismIdTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, IEnumerable<int> supportedTargetIds, int initialTargetId, TargetType type)
            : base(supportedWorkingModes, initialWorkingMode, type)
        {
            // The ID list has to be stored before TargetId is set, because the setter checks
            // against it. The base constructor has already validated the working mode by this
            // point.
            _supportedTargetIds = supportedTargetIds;
            TargetId = initialTargetId;
        }

        #region IPrismIdTarget

        /// <summary>
        /// Gets or sets <see cref="TargetId" />.
        /// </summary>
        public int TargetId
        {
            get
            {
                return _targetId;
            }

            set
            {
                // Only IDs in the supplied list are accepted. An empty list makes construction
                // throw, and duplicates in the list have no effect.
                if (!_supportedTargetIds.Contains(value))
                {
                    throw new ArgumentException("Value is not in list of supported target ID's.", "value");
                }

                _targetId = value;
            }
        }

        /// <summary>
        /// Gets all supported target IDs.
        /// </summary>
        /// <returns>All supported target IDs.</returns>
        public IEnumerable<int> ListSupportedTargetIds()
        {
            // This returns the caller's enumerable as given, not a copy.
            return _supportedTargetIds;
        }

        #endregion
    }
}
