using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration {
  /// <summary>
  /// This calibration result describes the collimation error of the green high power laser.
  /// </summary>
  public class CalibrationResultGreenHighPowerLaserCollimationError : CollimationErrorBase, ICalibrationResultGreenHighPowerLaserCollimationError {
    /// <summary>
    /// Constructs an instance.
    /// </summary>
    /// <param name="horizontalAngle">Collimation error in [rad] in horizontal direction.</param>
    /// <param name="verticalAngle">Collimation error in [rad] in vertical direction.</param>
    public CalibrationResultGreenHighPowerLaserCollimationError(double horizontalAngle, double verticalAngle)
      : base(horizontalAngle, verticalAngle) {
    }

    /// <summary>
    /// Returns the type of this calibration result.
    /// </summary>
    public CalibrationResultType CalibrationResultType {
      // This has the same base and constructor arguments as CalibrationResultCollimationError, so
      // this value is the only thing that marks a result as the green laser collimation error.
      get { return CalibrationResultTypeTotalStation.GreenHighPowerLaserCollimationError; }
    }
  }
}
