namespace Brimeto.Ssi.Driver.MockBase.Features
{
    using Brimeto.Ssi.DriverCommon.Interfaces.Tilt;

    /// <summary>
    /// Portable implementation of <see cref="SsiTiltCompensatorBase"/> used internally by a driver.
    /// </summary>
    public class SsiTiltCompensator : SsiTiltCompensatorBase
    {
        #region Fields
        private readonly MockSensorBase _sensor;
        private bool _enabled; 
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsiTiltCompensator"/> class.
        /// </summary>
        /// <param name="sensor">The mock sensor</param>
        public SsiTiltCompensator(MockSensorBase sensor)
        {
            _sensor = sensor;
            // Starts disabled for every new instance.
            _enabled = false;
        } 
        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public override bool IsCompensatorEnabled
        {
            get
            {
                // Even reading the flag runs the error check, so a faulted sensor throws instead
                // of reporting the last value.
                _sensor.ThrowSensorErrors();
                return _enabled;
            }
        }

        /// <inheritdoc/>
        public override void EnableCompensator()
        {
            _sensor.ThrowSensorErrors();
            // Only an in-memory flag; nothing is sent to the simulator, so tilt values are
            // unaffected by enabling.
            _enabled = true;
        }

        /// <inheritdoc/>
        public override void DisableCompensator()
        {
            _sensor.ThrowSensorErrors();
            _enabled = false;
        } 
        #endregion
    }
}
