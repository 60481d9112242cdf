using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Event args for the <see cref="ISsiMeasurement.MeasurementStateChanged"/> Event.
    /// </summary>
    public class MeasurementStateChangedEventArgs : EventArgs
    {
        private MeasurementState _measurementState;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="measurementstate">The measurement state.</param>
        public MeasurementStateChangedEventArgs(MeasurementState measurementstate)
        {
            // The state is stored as given and cannot be changed afterwards, because the setter is
            // private.
            MeasurementState = measurementstate;
        }

        /// <summary>
        /// Gets the measurement state.
        /// </summary>
        public MeasurementState MeasurementState
        {
            get
            {
                return _measurementState;
            }

            private set
            {
                _measurementState = value;
            }
        }
    }
}
