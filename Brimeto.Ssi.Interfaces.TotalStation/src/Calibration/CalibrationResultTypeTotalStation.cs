/*
 * Lists the total-station calibration results as static readonly CalibrationResultType<T> entries.
 * Each entry ties a display name to the result interface that callers read. The class itself only
 * holds these fields.
 */
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Interfaces.TotalStation.Calibration
{
    public class CalibrationResultTypeTotalStation : CalibrationResultType
    {
        #region construction/destruction

        /// <summary>
        /// Private, so other code cannot create instances; the fixed string passed to the base is
        /// not the name of any entry below.
        /// </summary>
        private CalibrationResultTypeTotalStation()
            : base("name")
        { }

        #endregion

        #region public properties

        public static readonly CalibrationResultType<ICalibrationResultCollimationError> CollimationError = new CalibrationResultType<ICalibrationResultCollimationError>("Collimation Error");

        public static readonly CalibrationResultType<ICalibrationResultTrunnionAxisError> TrunnionAxisError = new CalibrationResultType<ICalibrationResultTrunnionAxisError>("Trunnion Axis Error");

        public static readonly CalibrationResultType<ICalibrationResultGreenHighPowerLaserCollimationError> GreenHighPowerLaserCollimationError = new CalibrationResultType<ICalibrationResultGreenHighPowerLaserCollimationError>("Green High Power Laser Collimation Error");

        public static readonly CalibrationResultType<ICalibrationResultAutoFocusOffset> AutoFocusOffset = new CalibrationResultType<ICalibrationResultAutoFocusOffset>("AutoFocus Offset");

        #endregion
    }
}
