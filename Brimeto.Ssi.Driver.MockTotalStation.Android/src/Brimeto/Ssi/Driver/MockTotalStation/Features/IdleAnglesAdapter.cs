using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.Driver.MockBase;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
    /// <summary>
    /// Provides means to obtain the host's idle angles
    /// </summary>
    internal class IdleAnglesAdapter : SynchronizedSsiIdleAnglesBase
    {
        private readonly MockSensor _sensor;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public IdleAnglesAdapter(MockSensor sensor)
        {
            this._sensor = sensor;
        }

        /// <summary>
        /// Gets the current idle angles of the instrument
        /// </summary>
        /// <returns>The idle angles in spherical format</returns>
        protected override SphericalAngles GetIdleAnglesSynchronized()
        {
            // Errors are raised before the delay so a faulted sensor fails at once instead of
            // after waiting.
            _sensor.ThrowSensorErrors();
            // Simulates the instrument settling; every idle-angle read takes at least 500 ms.
            MockSimulatorBase.WaitTimeOut(500);
            return _sensor.Simulator.IdleAngles;
        }

        /// <summary>
        /// Passes on the idle angles the simulator reports at each tick of its timer.
        /// </summary>
        protected override void StartStreamingIdleAnglesSynchronized()
        {
            _sensor.ThrowSensorErrors();
            _sensor.Simulator.IdleAnglesChanged -= OnSimulatorIdleAnglesChanged;
            _sensor.Simulator.IdleAnglesChanged += OnSimulatorIdleAnglesChanged;
            CurrentStreamingState = StreamingState.Streaming;
        }

        protected override void StopStreamingIdleAnglesSynchronized()
        {
            _sensor.Simulator.IdleAnglesChanged -= OnSimulatorIdleAnglesChanged;
            CurrentStreamingState = StreamingState.Stopped;
        }

        private void OnSimulatorIdleAnglesChanged(object sender, IdleAnglesEventArgs e)
        {
            OnIdleAnglesChanged(this, e);
        }
    }
}
