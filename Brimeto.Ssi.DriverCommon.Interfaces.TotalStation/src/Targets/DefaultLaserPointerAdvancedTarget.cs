namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default advanced LaserPointer target.
    /// </summary>
    public class DefaultLaserPointerAdvancedTarget : DefaultTargetBase, ILaserPointerAdvancedTarget
    {
        /// <summary>
        /// The default operation mode.
        /// </summary>
        private LaserPointerOperationMode _operationMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultLaserPointerAdvancedTarget"/> class.
        /// </summary>
        /// <param name="operationMode">The operation mode.</param>
        public DefaultLaserPointerAdvancedTarget(LaserPointerOperationMode operationMode)
            : base(TargetType.LaserPointerAdvanced)
        {
            // Any enum value is accepted, with no list of supported operation modes to check
            // against.
            OperationMode = operationMode;
        }

        /// <summary>
        /// Gets or sets the laser pointer operation mode.
        /// </summary>
        /// <value>
        /// The operation mode.
        /// </value>
        public LaserPointerOperationMode OperationMode
        {
            get
            {
                return _operationMode;
            }

            set
            {
                _operationMode = value;
            }
        }
    }
}
