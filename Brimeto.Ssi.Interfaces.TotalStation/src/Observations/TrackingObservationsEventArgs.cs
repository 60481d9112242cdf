using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Event args for the <see cref="ISsiTracking.TrackingObservations"/> Event.
    /// </summary>
    public class TrackingObservationsEventArgs : EventArgs
    {
        private readonly IObservationContainer _measurement;
        private readonly InvalidTrackingObservationsException _exception;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingObservationsEventArgs"/> class.
        /// </summary>
        /// <param name="measurement">The measurement.</param>
        /// <param name="exception">Exception telling if the measurement has been invalid.</param>
        public TrackingObservationsEventArgs(IObservationContainer measurement, InvalidTrackingObservationsException exception)
        {
            // The container is required even when the result is invalid, so the exception can be
            // raised alongside the data.
            if (measurement == null)
            {
                throw new ArgumentNullException("Measurement");
            }

            _measurement = measurement;
            // A null exception marks a valid result; a non-null exception makes GetMeasurement
            // throw instead of returning the data.
            _exception = exception;
        }

        /// <summary>
        /// Gets the measured observation.
        /// </summary>
        /// <returns>Observaton container containing results from the <see cref="Observation"/> measurements.</returns>
        /// <exception cref="InvalidTrackingObservationsException">Thrown if the <see cref="TrackingState"/> of the observation container is
        /// <see cref="TrackingState.TrackingInvalidResult"/>.</exception>
        public IObservationContainer GetMeasurement()
        {
            if (_exception != null)
            {
                // Every call throws the same exception instance, so each throw resets its stack
                // trace to this point.
                throw _exception;    
            }

            return _measurement;
        }
    }
}
