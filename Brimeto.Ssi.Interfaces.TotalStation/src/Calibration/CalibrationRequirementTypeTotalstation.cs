using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Interfaces.TotalStation.Calibration
{
    /// <summary>
    /// Typed identifiers for the measurements a calibration step may require before it can
    /// continue.
    /// </summary>
    public class CalibrationRequirementTypeTotalstation : CalibrationRequirementType
    {
        private readonly string _name;

        /// <summary>
        /// The base gets the same name, so its name and equality tell instances apart; ToString
        /// returns the name kept here.
        /// </summary>
        public CalibrationRequirementTypeTotalstation(string name)
            :base(name)
        {
            _name = name;
        }
        #region public methods

        public static readonly CalibrationRequirementType<ICalibrationRequirementVerticalAngle> VerticalAngle = new CalibrationRequirementType<ICalibrationRequirementVerticalAngle>("Vertical Angle");

        public static readonly CalibrationRequirementType<ICalibrationRequirementSlopeDistance> SlopeDistance = new CalibrationRequirementType<ICalibrationRequirementSlopeDistance>("Slope distance");

        #endregion

        /// <summary>
        /// Only instances built through this constructor report the passed name; the static fields
        /// are instances of the generic type and do not use this override.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }
}
