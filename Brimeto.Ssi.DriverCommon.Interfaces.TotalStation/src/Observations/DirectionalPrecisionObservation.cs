/*
 * Holds one directional precision value, set once by the constructor and read back through the
 * interface property; the private setter keeps the value fixed after construction.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Generic directional precision observation.
    /// </summary>
    public class DirectionalPrecisionObservation : IDirectionalPrecisionObservation
    {
        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.Observations.IDirectionalPrecisionObservation.DirectionalPrecision" />
        public double DirectionalPrecision { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="directionalPrecision">Directional Precision</param>
        public DirectionalPrecisionObservation(double directionalPrecision)
        {
            // The value is stored as given, with no range check, unlike the directional precision
            // measurement parameter, which enforces limits.
            DirectionalPrecision = directionalPrecision;
        }
    }
}
