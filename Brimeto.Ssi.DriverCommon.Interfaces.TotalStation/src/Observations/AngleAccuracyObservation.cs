using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Generic angle accuracy observation.
    /// </summary>
    public class AngleAccuracyObservation : IAngleAccuracyObservation
    {   
        /// <inheritdoc cref="IAngleAccuracyObservation.HorizontalAngleAccuracy" />
        public double HorizontalAngleAccuracy { get; private set; }

        /// <inheritdoc cref="IAngleAccuracyObservation.VerticalAngleAccuracy" />
        public double VerticalAngleAccuracy { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="haAccuracy">Horizontal angle accuracy</param>
        /// <param name="vaAccuracy">Vertical angle accuracy</param>
        public AngleAccuracyObservation(double haAccuracy, double vaAccuracy)
        {
            // Values are stored as given, with no range or sign check.
            HorizontalAngleAccuracy = haAccuracy;
            // The value is stored unchanged, so a caller can pass a negative or NaN accuracy
            // without error.
            VerticalAngleAccuracy = vaAccuracy;
        }
    }
}
