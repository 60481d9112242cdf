using Brimeto.Ssi.Interfaces.TotalStation.Corrections;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors
{
    /// <summary>
    /// See <see cref="IOpticalCollimationError"/>
    /// </summary>
    public class OpticalCollimationError : CollimationErrorBase, IOpticalCollimationError
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="horizontalAngle">Horizontal angle collimation error.</param>
        /// <param name="verticalAngle">Vertical angle collimation error.</param>
        public OpticalCollimationError(double horizontalAngle, double verticalAngle) : base(horizontalAngle, verticalAngle)
        {
            
        }
    }
}
