using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Thrown if the <see cref="MeasurementState"/> of a results observation is
    /// <see cref="MeasurementState.ResultReadyInvalid"/>.
    /// </summary>
    public class InvalidMeasurementException : SsiException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidMeasurementException"/> class.
        /// </summary>
        /// <param name="measurement">Measurement container.</param>
        /// <param name="isTiltOutOfRange">True if tilt is out of range.</param>
        /// <param name="isStdDevNotReached">True if standard deviation cannot be reached.</param>
        /// <param name="isWrongTargetDistance">True if the distance of the target does not matter.</param>
        /// <param name="multipleReflectiveObjectsDetected">True if multiple reflective objects have been detected.</param>
        public InvalidMeasurementException(IObservationContainer measurement, bool isTiltOutOfRange, bool isStdDevNotReached,
            bool isWrongTargetDistance, bool multipleReflectiveObjectsDetected)
            : base(string.Format("Measurement is not valid ({0})",
                GetErrorMessage(isTiltOutOfRange, isStdDevNotReached, isWrongTargetDistance, multipleReflectiveObjectsDetected)))
        {
            // The flags are kept as properties so callers can branch on the cause without parsing
            // the message text.
            Measurement = measurement;
            IsTiltOutOfRange = isTiltOutOfRange;
            IsStdDevNotReached = isStdDevNotReached;
            IsWrongTargetDistance = isWrongTargetDistance;
            MultipleReflectiveObjectsDetected = multipleReflectiveObjectsDetected;
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before any instance field is
        /// assigned. The flags are listed in a fixed order joined by ';'. For example, tilt and
        /// multiple objects give "Measurement is not valid (Tilt is out of range;Multiple
        /// reflective objects detected)". With no flag set, the message ends in "()".
        /// </summary>
        private static string GetErrorMessage(bool isTiltOutOfRange, bool isStdDevNotReached, bool isWrongTargetDistance,
            bool multipleReflectiveObjectsDetected)
        {
            var errorList = new List<string>();

            if (isTiltOutOfRange)
            {                
                errorList.Add("Tilt is out of range");
            }

            if (isStdDevNotReached)
            {                
                    errorList.Add("Standard deviation is not reached");
            }

            if (isWrongTargetDistance)
            {
                    errorList.Add("Wrong target distance");
            }

            if (multipleReflectiveObjectsDetected)
            {                
                    errorList.Add("Multiple reflective objects detected");
            }

            // ToArray keeps the call to the string[] overload of string.Join.
            return string.Join(";", errorList.ToArray());
        }

        /// <summary>
        /// Gets a value indicating whether tilt is out of range.
        /// </summary>
        public bool IsTiltOutOfRange { get; private set; }

        /// <summary>
        /// Gets a value indicating whether standard deviation not reached.
        /// </summary>
        public bool IsStdDevNotReached { get; private set; }

        /// <summary>
        /// Gets a value indicating whether wrong target distance.
        /// </summary>
        public bool IsWrongTargetDistance { get; private set; }

        /// <summary>
        /// Gets a value indicating whether multiple reflective objects has been detected.
        /// </summary>
        public bool MultipleReflectiveObjectsDetected { get; private set; }

        /// <summary>
        /// Gets the measurement.
        /// </summary>
        /// <returns>
        /// Measured observations.
        /// </returns>
        public IObservationContainer Measurement { get; private set; }
    }
}
