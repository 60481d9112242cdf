using Brimeto.Ssi.Interfaces.TotalStation.Corrections;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors
{
    /// <summary>
    /// Base class for <see cref="ICollimationError"/> types.
    /// </summary>
    public abstract class CollimationErrorBase : ICollimationError
    {
        /// <summary>
        /// See <see cref="ICollimationError.HorizontalAngle"/>
        /// </summary>
        public double HorizontalAngle { get; private set; }

        /// <summary>
        /// See <see cref="ICollimationError.VerticalAngle"/>
        /// </summary>
        public double VerticalAngle { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="horizontalAngle">Horizontal angle collimation error.</param>
        /// <param name="verticalAngle">Vertical angle collimation error.</param>
        protected CollimationErrorBase(double horizontalAngle, double verticalAngle)
        {
            // Both angles are stored unchanged and are read-only; the derived laser, optical and
            // tracker error types only forward their arguments here.
            VerticalAngle = verticalAngle;
            HorizontalAngle = horizontalAngle;
        }
    }
}
