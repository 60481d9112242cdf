using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Generic distance observation.
    /// </summary>
    public class DistanceObservation : IDistanceObservation
    {            
        /// <inheritdoc cref="IDistanceObservation.SlopeDistance" />
        public double SlopeDistance { get; private set; }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slopeDistance">Slope distance observation in meters</param>
        public DistanceObservation(double slopeDistance)
        {
            // Expected in meters. Negative or NaN values are not rejected.
            SlopeDistance = slopeDistance;
        }
    }
}
