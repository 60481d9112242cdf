using Brimeto.Ssi.Interfaces.TotalStation.Corrections;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors
{
    /// <summary>
    /// See <see cref="ITrackerCollimationError"/>
    /// </summary>
    public class TrackerCollimationError : CollimationErrorBase, ITrackerCollimationError
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="horizontalAngle">Horizontal angle collimation error.</param>
        /// <param name="verticalAngle">Vertical angle collimation error.</param>
        public TrackerCollimationError(double horizontalAngle, double verticalAngle) : base(horizontalAngle, verticalAngle)
        {
            
        }
    }
}
