/*
 * Lists the total-station calibration procedures as static readonly CalibrationType<T> entries,
 * each binding a display name to the abstract container class for that procedure. The containers
 * declared alongside return their entry from Type, so each entry and its container refer to each
 * other.
 */
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Interfaces.TotalStation.Calibration
{
    public class CalibrationTypeTotalStation : CalibrationType
    {
        #region construction/destruction

        /// <summary>
        /// Private, so the usable values are the generic entries below, not instances of this
        /// class.
        /// </summary>
        private CalibrationTypeTotalStation(string name)
            : base(name)
        {
        }

        #endregion

        #region public properties

        public static readonly CalibrationType<CompensatorCalibration> Compensator = new CalibrationType<CompensatorCalibration>("Compensator");

        public static readonly CalibrationType<AutolockCalibration> Autolock = new CalibrationType<AutolockCalibration>("Autolock");

        public static readonly CalibrationType<AutolockCalibrationAutomatic> AutolockAutomatic = new CalibrationType<AutolockCalibrationAutomatic>("Autolock");

        public static readonly CalibrationType<CollimationErrorCalibration> CollimationError = new CalibrationType<CollimationErrorCalibration>("Collimation Error");

        public static readonly CalibrationType<CollimationAndTrunnionAxisErrorCalibration> CollimationAndTrunnionAxisError = new CalibrationType<CollimationAndTrunnionAxisErrorCalibration>("Collimation and Trunnion Axis Error");

        /// <summary>
        /// Passes CollimationError as an extra argument, so it must stay below that field: static
        /// initializers run in textual order, and an earlier position would pass null.
        /// </summary>
        public static readonly CalibrationType<TrunnionAxisErrorCalibration> TrunnionAxisError = new CalibrationType<TrunnionAxisErrorCalibration>("Trunnion Axis Error", CollimationError);

        public static readonly CalibrationType<GreenHighPowerLaserCalibration> GreenHighPowerLaser = new CalibrationType<GreenHighPowerLaserCalibration>("Green High Power Laser Collimation Error");

        public static readonly CalibrationType<AutoFocusCalibration> AutoFocus = new CalibrationType<AutoFocusCalibration>("AutoFocus");

        public static readonly CalibrationType<AutolockCalibrationReset> AutolockReset = new CalibrationType<AutolockCalibrationReset>("Reset Autolock");

        /// <summary>
        /// In the type argument, the name LaserCalibration means the container class, while
        /// CalibrationTypeTotalStation.LaserCalibration in an expression means this field.
        /// </summary>
        public static readonly CalibrationType<LaserCalibration> LaserCalibration = new CalibrationType<LaserCalibration>("Laser Pointer");

        public static readonly CalibrationType<LaserFocusCalibration> LaserFocus = new CalibrationType<LaserFocusCalibration>("Laser Focus");

        public static readonly CalibrationType<FieldCalibrationAutomatic> FieldCalibrationAutomatic = new CalibrationType<FieldCalibrationAutomatic>("Field Calibration");

        #endregion
    }
}
