using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Distance precision observation.
    /// </summary>
    public class DistancePrecisionObservation : IDistancePrecisionObservation
    {
        /// <inheritdoc cref="IDistancePrecisionObservation.SlopeDistancePrecision" />
        public double SlopeDistancePrecision { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slopeDistancePrecision">Slope distance precision in meters</param>
        public DistancePrecisionObservation(double slopeDistancePrecision)
        {
            // Expected in meters. It is stored as given, with no validation.
            SlopeDistancePrecision = slopeDistancePrecision;
        }
    }
}
