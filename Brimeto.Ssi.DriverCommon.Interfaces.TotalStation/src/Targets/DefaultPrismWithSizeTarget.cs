namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System;
    using System.Collections.Generic;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Prism target with size.
    /// </summary>
    public class DefaultPrismWithSizeTarget : DefaultPrismAdvancedTarget, IPrismWithSizeTarget
    {
        private double _targetSize;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismWithSizeTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s.</param>
        /// <param name="initialWorkingMode">Initial <see cref="WorkingMode"/>.</param>
        /// <param name="targetSize">Size of the target.</param>
        public DefaultPrismWithSizeTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, double targetSize)
            : this(supportedWorkingModes, initialWorkingMode, targetSize, TargetType.PrismWithSize)
        {
        }

        /// <summary>
        /// Initializes new instance of <see cref="DefaultPrismWithSizeTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s.</param>
        /// <param name="initialWorkingMode">Initial <see cref="WorkingMode" />.</param>
        /// <param name="targetSize">Size of the target.</param>
        /// <param name="type">The target type.</param>
        internal DefaultPrismWithSizeTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, double targetSize, TargetType type)
            : base(supportedWorkingModes, initialWorkingMode, type)
        {
            // A size of exactly 0 is allowed. This check only runs in the constructor.
            if (targetSize < 0)
            {
                throw new ArgumentException("The size of the target must not be smaller than 0.0.", "targetSize");
            }

            TargetSize = targetSize;
        }

        /// <summary>
        /// Gets or sets the size of the target.
        /// </summary>
        public double TargetSize
        {
            get
            {
                return _targetSize;
            }

            // The public setter does no validation, so a negative size can still be assigned after
            // construction.
            set
            {
                _targetSize = value;
            }
        }
    }
}
