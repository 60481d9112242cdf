using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation.Corrections;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Corrections
{
    /// <summary>
    /// Tilt offset of the instrument
    /// </summary>
    public class TiltOffset : ITiltOffset
    {
        /// <summary>
        /// See <see cref="ITiltOffset.Trunnion"/>
        /// </summary>
        public double Trunnion { get; private set; }

        /// <summary>
        /// See <see cref="ITiltOffset.Sighting"/>
        /// </summary>
        public double Sighting { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trunnion">Trunnion angle of instrument tilted in radians</param>
        /// <param name="sighting">Sighting angle of instrument tilted in radians</param>
        public TiltOffset(double trunnion, double sighting)
        {
            // Assignment order does not matter; both angles are independent, stored in radians as
            // the parameter docs state, and fixed after construction.
            Sighting = sighting;
            Trunnion = trunnion;
        }
    }
}
