using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration {
  /// <summary>
  /// This calibration result describes the auto focus offset.
  /// </summary>
  public class CalibrationResultAutoFocusOffset : ICalibrationResultAutoFocusOffset    {
    /// <summary>
    /// Constructs an instance.
    /// </summary>
    /// <param name="offsetFace1">Offset in [m] of face 1.</param>
    /// <param name="offsetFace2">Offset in [m] of face 2.</param>
    public CalibrationResultAutoFocusOffset(double offsetFace1, double offsetFace2) {
      // The values are stored as given: no range, NaN or sign check is made, and the setters are
      // private, so the instance never changes after construction.
      OffsetFace1 = offsetFace1;
      OffsetFace2 = offsetFace2;
    }

    /// <summary>
    /// Offset in [m] of face 1.
    /// </summary>
    public double OffsetFace1 { get; private set; }

    /// <summary>
    /// Offset in [m] of face 2.
    /// </summary>
    public double OffsetFace2 { get; private set; }

    /// <summary>
    /// Returns the type of this calibration result.
    /// </summary>
    public CalibrationResultType CalibrationResultType {
      // The type is fixed per class, so callers can tell results apart by this value without a
      // type check.
      get { return CalibrationResultTypeTotalStation.AutoFocusOffset; }
    }
  }
}
