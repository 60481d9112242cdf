using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentErrors;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration {
  /// <summary>
  /// This calibration result describes the trunnion axis error of a total station.
  /// </summary>
  public class CalibrationResultTrunnionAxisError : TrunnionAxisError, ICalibrationResultTrunnionAxisError {
    /// <summary>
    /// Constructs an instance.
    /// </summary>
    /// <param name="angle">Trunnion axis error in [rad].</param>
    public CalibrationResultTrunnionAxisError(double angle)
      : base(angle) {
    }

    /// <summary>
    /// Returns the type of this calibration result.
    /// </summary>
    public CalibrationResultType CalibrationResultType {
      // The angle is passed unchanged to TrunnionAxisError; this class adds only the fixed result
      // type, so the same error can be handed out as a calibration result.
      get { return CalibrationResultTypeTotalStation.TrunnionAxisError; }
    }
  }
}
