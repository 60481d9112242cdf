using Brimeto.Ssi.Interfaces.TotalStation.Corrections;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors
{
    /// <summary>
    /// See <see cref="IGreenHighPowerLaserCollimationError"/>
    /// </summary>
    public class GreenHighPowerLaserCollimationError : CollimationErrorBase, IGreenHighPowerLaserCollimationError
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="horizontalAngle">Horizontal angle collimation error.</param>
        /// <param name="verticalAngle">Vertical angle collimation error.</param>
        public GreenHighPowerLaserCollimationError(double horizontalAngle, double verticalAngle) : base(horizontalAngle, verticalAngle)
        {
            
        }
    }
}
