/*
 * Exposes the mock sensor's simulated tilt: readings come straight from the simulator, and the
 * simulator's tilt-change events are relayed to subscribers. Every public operation first calls
 * ThrowSensorErrors, so sensor error conditions surface before any work. Streaming only gates
 * value events; state-change events fire whenever the tilt state differs from the last one seen.
 */
namespace Brimeto.Ssi.Driver.MockBase.Features
{
    using Brimeto.Ssi.DriverCommon.Interfaces.Tilt;
    using Brimeto.Ssi.Interfaces;
    using Brimeto.Ssi.Interfaces.Tilt;
    using System.Collections.Generic;

    /// <summary>
    /// Portable implementation of <see cref="SsiTiltBase"/> used internally by a driver.
    /// </summary>
    public class SsiTilt : SsiTiltBase
    {
        #region Fields

        private readonly MockSensorBase _sensor;
        private bool _streaming;
        /// <summary>
        /// Starts at TiltState's default value, so the first event reports a state change only if
        /// its state differs from that default.
        /// </summary>
        private TiltState _prevState;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsiTilt"/> class.
        /// </summary>
        /// <param name="sensor">The mock sensor</param>
        public SsiTilt(MockSensorBase sensor)
        {
            _sensor = sensor;
            _streaming = false;
            // Attached once, at construction, so simulator events reach the handler from creation
            // on, whether or not streaming was started.
            _sensor.Simulator.TiltChanged += TiltChangedHandler;
        }

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public override IEnumerable<TiltState> ListSupportedTiltStates()
        {
            yield return TiltState.Good;
            yield return TiltState.Poor;
        }

        /// <inheritdoc/>
        public override LevelTilt GetTilt()
        {
            _sensor.ThrowSensorErrors();

            return _sensor.Simulator.GetTilt();
        }

        /// <inheritdoc/>
        public override void StartStreamingTiltValues()
        {
            _sensor.ThrowSensorErrors();

            // Passing through Starting before Started lets StreamingState observers see the
            // transition.
            StreamingState = StreamingState.Starting;
            _streaming = true;
            StreamingState = StreamingState.Started;
        }

        /// <inheritdoc/>
        public override void StopStreamingTiltValues()
        {
            _sensor.ThrowSensorErrors();

            StreamingState = StreamingState.Stopping;
            _streaming = false;
            StreamingState = StreamingState.Stopped;
        }
        #endregion

        #region Private Methods

        private void TiltChangedHandler(object sender, TiltChangedEventArgs e)
        {
            if (_streaming)
            {
                OnTiltChanged(e);
            }

            // Checked even when not streaming, so state changes are reported regardless of the
            // streaming flag.
            if (_prevState != e.Tilt.State)
            {
                OnTiltStateChanged(new TiltStateChangedEventArgs(e.Tilt.State));
                _prevState = e.Tilt.State;
            }
        }

        #endregion
    }
}
