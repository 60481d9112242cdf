using System;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor
{
    /// <summary>
    /// Event args for the <see cref="ISsiInternalMotionSensor.MotionObservations"/> event.
    /// </summary>
    public class MotionObservationEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so every handler of the same event reads the same container reference.
        /// </summary>
        private readonly IObservationContainer observationContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionObservationEventArgs"/> class.
        /// </summary>
        /// <param name="observations">The observations.</param>
        public MotionObservationEventArgs(IObservationContainer observations)
        {
            // No null check here, so GetObservations can return null if the raiser passes null.
            observationContainer = observations;
        }

        /// <summary>
        /// Gets the observations.
        /// </summary>
        /// <returns>
        /// Observation container containing motion observations.
        /// </returns>
        public IObservationContainer GetObservations()
        {
            return observationContainer;
        }
    }
}
