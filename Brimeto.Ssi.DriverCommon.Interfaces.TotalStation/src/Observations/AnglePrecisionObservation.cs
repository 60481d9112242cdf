using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Generic angle precision observation.
    /// </summary>
    public class AnglePrecisionObservation : IAnglePrecisionObservation
    {
        /// <inheritdoc cref="IAnglePrecisionObservation.HorizontalAnglePrecision" />
        public double HorizontalAnglePrecision { get; private set; }

        /// <inheritdoc cref="IAnglePrecisionObservation.VerticalAnglePrecision" />
        public double VerticalAnglePrecision { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="haPrecision">Horizontal angle precision</param>
        /// <param name="vaPrecision">Vertical angle precision</param>
        public AnglePrecisionObservation(double haPrecision, double vaPrecision)
        {
            // Values are stored as given, with no range or sign check.
            HorizontalAnglePrecision = haPrecision;
            // The value is stored unchanged, so a caller can pass a negative or NaN precision
            // without error.
            VerticalAnglePrecision = vaPrecision;
        }
    }
}
