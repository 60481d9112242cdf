using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Event args for <see cref="ISsiMeasurement.MeasurementResult"/>.
    /// </summary>
    public class MeasureDataEventArgs : EventArgs
    {
        private readonly IObservationContainer _observation;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureDataEventArgs"/> class.
        /// </summary>
        /// <param name="observation">The observations.</param>
        public MeasureDataEventArgs(IObservationContainer observation)
        {
            // A result event always carries a container, so GetObservation never returns null.
            if (observation == null)
            {
                throw new ArgumentNullException("observation");   
            }

            _observation = observation;
        }

        /// <summary>
        /// Gets the observation.
        /// </summary>
        /// <returns>Oobservation container containing the <see cref="Observation"/> measurements.</returns>
        public IObservationContainer GetObservation()
        {
            return _observation;
        }
    }
}
