using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced
{
    /// <summary>
    /// Event args for the <see cref="ISsiServoFocusAdvanced.ServoFocusStateChanged"/> event.
    /// </summary>
    public class ServoFocusStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The setters below are private, so these values are fixed once the args object is built
        /// and one handler cannot change what later handlers see.
        /// </summary>
        private ServoFocusState _servoFocusState;
        private int _positionSteps;
        private double _distanceMeters;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServoFocusStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="servofocusstate">The servo focus state.</param>
        public ServoFocusStateChangedEventArgs(ServoFocusState servofocusstate)
        {
            // Only the state comes from the constructor; PositionSteps and DistanceMeters keep
            // whatever their private setters last stored, which is 0 unless set.
            ServoFocusState = servofocusstate;
        }

        /// <summary>
        /// Gets the servo focus state.
        /// </summary>
        public ServoFocusState ServoFocusState
        {
            get
            {
                return _servoFocusState;
            }

            private set
            {
                _servoFocusState = value;
            }
        }

        /// <summary>
        /// Gets the count of the current position of the servo focus lens system relative to the start position.
        /// </summary>
        public int PositionSteps
        {
            get
            {
                return _positionSteps;
            }

            private set
            {
                _positionSteps = value;
            }
        }

        /// <summary>
        /// Gets the distance setting value
        /// </summary>
        public double DistanceMeters
        {
            get
            {
                return _distanceMeters;
            }

            private set
            {
                _distanceMeters = value;
            }
        }
    }
}
