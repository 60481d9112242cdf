using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration {
  /// <summary>
  /// This calibration result describes the collimation error of a total station.
  /// </summary>
  public class CalibrationResultCollimationError : CollimationErrorBase, ICalibrationResultCollimationError {
    /// <summary>
    /// Constructs an instance.
    /// </summary>
    /// <param name="horizontalAngle">Collimation error in [rad] in horizontal direction.</param>
    /// <param name="verticalAngle">Collimation error in [rad] in vertical direction.</param>
    public CalibrationResultCollimationError(double horizontalAngle, double verticalAngle)
      : base(horizontalAngle, verticalAngle) {
    }

    /// <summary>
    /// Returns the type of this calibration result.
    /// </summary>
    public CalibrationResultType CalibrationResultType {
      // This shares CollimationErrorBase with the green laser result; only this returned type
      // tells the telescope collimation result apart from the laser one.
      get { return CalibrationResultTypeTotalStation.CollimationError; }
    }
  }
}
