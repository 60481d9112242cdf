using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Observation of tilt
    /// </summary>
    public class TiltObservation : ITiltObservation
    {
        /// <summary>
        /// See <see cref="ITiltObservation.Trunnion"/>
        /// </summary>
        public double Trunnion { get; private set; }

        /// <summary>
        /// See <see cref="ITiltObservation.Sighting"/>
        /// </summary>
        public double Sighting { get; private set; }

        /// <summary>
        /// Creates a new <see cref="ITiltObservation"/> with the specified
        /// parameters.
        /// </summary>
        public TiltObservation(double trunnion, double sighting)
        {
            // Both values are stored as given, with no range or unit check; the readings cannot
            // change after construction.
            Trunnion = trunnion;
            Sighting = sighting;
        }
    }
}
