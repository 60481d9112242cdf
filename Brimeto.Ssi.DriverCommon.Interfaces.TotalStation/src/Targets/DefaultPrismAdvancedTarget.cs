namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default advanced Prism target.
    /// </summary>
    public class DefaultPrismAdvancedTarget : DefaultPrismTarget, IPrismAdvancedTarget
    {
        /// <summary>
        /// Backing field for <see cref="ListSupportedWorkingModes"/>.
        /// </summary>
        private readonly IEnumerable<WorkingMode> _supportedWorkingModes;

        /// <summary>
        /// Backing field for <see cref="WorkingMode"/>.
        /// </summary>
        private WorkingMode _workingMode;

        /// <summary>
        /// Backing field for <see cref="State"/>.
        /// </summary>
        private TargetState _state;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismAdvancedTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s: "Standard", "Optimized for long offset mode", "Optimized for short range mode".</param>
        /// <param name="initialWorkingMode"><see cref="WorkingMode"/>.</param>
        public DefaultPrismAdvancedTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode)
            : this(supportedWorkingModes, initialWorkingMode, TargetType.PrismAdvanced)
        {
        }

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismAdvancedTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s: "Standard", "Optimized for long offset mode", "Optimized for short range mode".</param>
        /// <param name="initialWorkingMode"><see cref="WorkingMode"/>.</param>
        /// <param name="type">Target type.</param>
        internal DefaultPrismAdvancedTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, TargetType type)
            : base(type)
        {
            // Every target starts in TargetState.New, whatever its type.
            State = TargetState.New;
            // The list must be assigned before WorkingMode is set, because the setter validates
            // against it. Reversing these lines would cause a null reference on construction.
            _supportedWorkingModes = supportedWorkingModes;
            WorkingMode = initialWorkingMode;
        }

        #region IPrismAdvancedTarget

        /// <summary>
        /// Gets or sets <see cref="WorkingMode" />.
        /// </summary>
        public WorkingMode WorkingMode
        {
            get
            {
                return _workingMode;
            }

            set
            {
                // An empty list rejects every mode, so construction always fails.
                if (!_supportedWorkingModes.Contains(value))
                {
                    throw new ArgumentException("Value is not in list of supported working modes.", "value");
                }

                _workingMode = value;
            }
        }

        /// <summary>
        /// Gets current prism state.
        /// </summary>
        public TargetState State
        {
            get
            {
                return _state;
            }

            private set
            {
                _state = value;
            }
        }

        /// <summary>
        /// Gets all supported <see cref="WorkingMode"/> values.
        /// </summary>
        /// <returns>All supported <see cref="WorkingMode"/> values.</returns>
        public IEnumerable<WorkingMode> ListSupportedWorkingModes()
        {
            return _supportedWorkingModes;
        }

        /// <summary>
        /// Sets <see cref="State" />.
        /// Invoke this after measure function for proper update of this property.
        /// </summary>
        /// <param name="state">New <see cref="TargetState"/>.</param>
        public virtual void SetState(TargetState state)
        {
            // State is never updated by measuring itself. Callers must report the outcome here.
            State = state;
        }

        /// <summary>
        /// True, if <see cref="WorkingMode"/> is supported. False if not.
        /// </summary>
        /// <param name="workingMode"><see cref="WorkingMode" />.</param>
        /// <returns>True, if <see cref="WorkingMode"/> is supported. False if not.</returns>
        public bool IsSupported(WorkingMode workingMode)
        {
            // This uses the same membership test as the WorkingMode setter, so it predicts exactly
            // whether setting that mode will throw.
            return ListSupportedWorkingModes().Contains(workingMode);
        }

        #endregion
    }
}
