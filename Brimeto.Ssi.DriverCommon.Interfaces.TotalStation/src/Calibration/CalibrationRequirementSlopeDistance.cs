using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration
{
    /// <summary>
    /// Data of slopeDistance calibration requirement
    /// </summary>
    public class CalibrationRequirementSlopeDistance : ICalibrationRequirementSlopeDistance
    {
        /// <summary>
        /// See <see cref="ICalibrationRequirement.Type"/>
        /// </summary>
        public CalibrationRequirementType Type { get { return CalibrationRequirementTypeTotalstation.SlopeDistance; } }

        /// <summary>
        /// See <see cref="ICalibrationRequirementSlopeDistance.SlopeDistanceMin"/>
        /// </summary>
        public double SlopeDistanceMin { get; private set; }

        /// <summary>
        /// See <see cref="ICalibrationRequirementSlopeDistance.SlopeDistanceMax"/>
        /// </summary>
        public double SlopeDistanceMax { get; private set; }

        /// <summary>
        /// Creates a new <see cref="ICalibrationRequirementSlopeDistance"/> with the specified
        /// parameters.
        /// </summary>
        public CalibrationRequirementSlopeDistance(double slopeDistanceMin, double slopeDistanceMax)
        {
            // Min and max are stored without checking that min is not greater than max; consumers
            // must not assume an ordered range.
            SlopeDistanceMax = slopeDistanceMax;
            // The Type property is fixed to SlopeDistance regardless of the values stored, so the
            // requirement kind never depends on the constructor input.
            SlopeDistanceMin = slopeDistanceMin;
        }
    }
}
