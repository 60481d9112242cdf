 

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Thrown if the <see cref="TrackingState"/> of a results observation is
    /// <see cref="TrackingState.TrackingInvalidResult"/>.
    /// </summary>
    public class InvalidTrackingObservationsException : SsiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidTrackingObservationsException"/> class.
        /// </summary>
        /// <param name="measurement">Measurement container.</param>
        /// <param name="isTiltOutOfRange">True if tilt is out of range.</param>
        /// <param name="isWrongTargetDistance">True if measured distance is wrong.</param>
        /// <param name="isTargetLostOnMeasurement">True if target is lost.</param>
        /// <param name="multipleReflectiveObjectsDetected">True if multiple reflective objects have been detected.</param>
        public InvalidTrackingObservationsException(IObservationContainer measurement, bool isTiltOutOfRange,
            bool isWrongTargetDistance, bool isTargetLostOnMeasurement, bool multipleReflectiveObjectsDetected)
            : base("Measurement is not valid")
        {
            // Unlike the measurement exception, the message here does not name the flags, so
            // callers must read the properties below to find the cause. The container is stored
            // without a null check.
            Measurement = measurement;
            IsTiltOutOfRange = isTiltOutOfRange;
            IsWrongTargetDistance = isWrongTargetDistance;
            IsTargetLostOnMeasurement = isTargetLostOnMeasurement;
            MultipleReflectiveObjectsDetected = multipleReflectiveObjectsDetected;
        }

        /// <summary>
        /// Gets the measured data.
        /// </summary>
        public IObservationContainer Measurement { get; private set; }

        /// <summary>
        /// Gets a value indicating whether tilt is out of range.
        /// </summary>
        public bool IsTiltOutOfRange { get; private set; }

        /// <summary>
        /// Gets a value indicating whether target distance setting is wrong.
        /// </summary>
        public bool IsWrongTargetDistance { get; private set; }

        /// <summary>
        /// Gets a value indicating whether target lost during measurement.
        /// </summary>
        public bool IsTargetLostOnMeasurement { get; private set; }

        /// <summary>
        /// Gets a value indicating whether multiple reflective objects have been detected.
        /// </summary>
        public bool MultipleReflectiveObjectsDetected { get; private set; }
    }
}
