using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Generic distance accuracy observation.
    /// </summary>
    public class DistanceAccuracyObservation : IDistanceAccuracyObservation
    {
        /// <inheritdoc cref="IDistanceAccuracyObservation.SlopeDistanceAccuracy" />
        public double SlopeDistanceAccuracy { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slopeDistanceAccuracy">Slope distance accuracy in meters</param>
        public DistanceAccuracyObservation(double slopeDistanceAccuracy)
        {
            // Expected in meters. It is stored as given, with no validation.
            SlopeDistanceAccuracy = slopeDistanceAccuracy;
        }
    }
}
