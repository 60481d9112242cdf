using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Generic angle observation.
    /// </summary>
    public class AngleObservation : IAngleObservation
    {
        /// <inheritdoc cref="IAngleObservation.Angles" />
        public SphericalAngles Angles { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="horizontalAngle">Horizontal angle in radians.</param>
        /// <param name="verticalAngle">Vertical angle in radians.</param>
        public AngleObservation(double horizontalAngle, double verticalAngle)
        {
            // Both angles are expected in radians. This class does no normalisation or range check
            // before building the SphericalAngles.
            Angles = new SphericalAngles(horizontalAngle, verticalAngle);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sphericalAngles">Spherical angles object</param>
        public AngleObservation(SphericalAngles sphericalAngles)
        {
            // Stores the given SphericalAngles as is. Null is not rejected here.
            Angles = sphericalAngles;
        }
    }
}
