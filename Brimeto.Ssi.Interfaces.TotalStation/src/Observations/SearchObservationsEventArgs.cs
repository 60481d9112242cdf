using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Event args for the <see cref="ISsiSearch.SearchObservation"/> Event.
    /// </summary>
    public class SearchObservationsEventArgs : EventArgs
    {
        private readonly IObservationContainer _observation;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchObservationsEventArgs"/> class.
        /// </summary>
        /// <param name="observation">The observations.</param>
        public SearchObservationsEventArgs(IObservationContainer observation)
        {
            // Null is rejected, so GetObservation always returns a container.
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
