using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration
{
    /// <summary>
    /// Data of vertical angle calibration requirement
    /// </summary>
    public class CalibrationRequirementVerticalAngle : ICalibrationRequirementVerticalAngle
    {
        /// <summary>
        /// See <see cref="ICalibrationRequirement.Type"/>
        /// </summary>
        public CalibrationRequirementType Type { get { return CalibrationRequirementTypeTotalstation.VerticalAngle; } }

        /// <summary>
        /// See <see cref="ICalibrationRequirementVerticalAngle.VerticalAngleMin"/>
        /// </summary>
        public double VerticalAngleMin { get; private set; }

        /// <summary>
        /// See <see cref="ICalibrationRequirementVerticalAngle.VerticalAngleMax"/>
        /// </summary>
        public double VerticalAngleMax { get; private set; }

        /// <summary>
        /// Creates a new <see cref="ICalibrationRequirementVerticalAngle"/> with the specified
        /// parameters.
        /// </summary>
        public CalibrationRequirementVerticalAngle(double verticalAngleMin, double verticalAngleMax)
        {
            // Min and max are stored as passed, with no ordering or range check, so a reversed or
            // empty interval is kept as is.
            VerticalAngleMin = verticalAngleMin;
            // The Type property always reports VerticalAngle; only the limits vary between
            // instances.
            VerticalAngleMax = verticalAngleMax;
        }
    }
}
