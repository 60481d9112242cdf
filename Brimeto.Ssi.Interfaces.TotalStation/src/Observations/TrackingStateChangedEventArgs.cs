using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Event args for the <see cref="ISsiTracking.TrackingStateChanged"/> Event.
    /// </summary>
    public class TrackingStateChangedEventArgs : EventArgs
    {
        private TrackingState _trackingState;

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="state">The tracking state.</param>
        public TrackingStateChangedEventArgs(TrackingState state)
        {
            // The state is stored as given; the private setter keeps it fixed across all handlers.
            TrackingState = state;
        }

        /// <summary>
        /// Gets the tracking state.
        /// </summary>
        public TrackingState TrackingState
        {
            get
            {
                return _trackingState;
            }

            private set
            {
                _trackingState = value;
            }
        }
    }
}
