/*
 * Turns a vector of native calibration result proxies into managed calibration results for a total
 * station calibration step. MapResults overrides the CalibrationStepResult base. For each proxy it
 * compares the result type with three known kinds, narrows the proxy with the matching static
 * getter and yields a managed result built from its angles. A proxy of any other type yields
 * nothing.
 */
using System.Collections;

using System.Collections.Generic;


using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
/// <summary>
/// Adds only result mapping to CalibrationStepResult; the constructor passes the sensor and the
/// step proxy straight to the base.
/// </summary>
class StepResultMapper : CalibrationStepResult
{
  public StepResultMapper(ProxySensor proxySensor, Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationStepProxy proxyObject) : base(proxySensor, proxyObject)
  {
  }

  /// <summary>
  /// This is an iterator, so nothing is read from the vector until the caller enumerates, and each
  /// proxy is converted when it is reached. For example, a vector holding one collimation result
  /// and one result of an unlisted kind yields exactly one item.
  /// </summary>
  protected override System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationResult> MapResults(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultVector
  calibrationResults)
  {
    foreach (Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy calibrationResultProxy in calibrationResults)
    {
      // The three type checks are separate ifs rather than else-ifs, so the type is queried once
      // per check; only one of them can match a given proxy.
      if (calibrationResultProxy.getCalibrationResultType() == Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationResultTypeProxy.CollimationError)
      {
        Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ICalibrationResultCollimationErrorProxy cr = Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ICalibrationResultCollimationErrorProxy.getCalibrationResultCollimationError(calibrationResultProxy);
        yield return new Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration.CalibrationResultCollimationError(cr.getCollimationError().getHorizontalAngle(), cr.getCollimationError().getVerticalAngle());
      }

      if (calibrationResultProxy.getCalibrationResultType() == Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationResultTypeProxy.TrunnionAxisError)
      {
        Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ICalibrationResultTrunnionAxisErrorProxy cr = Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ICalibrationResultTrunnionAxisErrorProxy.getCalibrationResultTrunnionAxisError(calibrationResultProxy);
        yield return new Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration.CalibrationResultTrunnionAxisError(cr.getTrunnionAxisError().getAngle());
      }

      if (calibrationResultProxy.getCalibrationResultType() == Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationResultTypeProxy.GHPLCollimationError)
      {
        Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ICalibrationResultGHPLCollimationErrorProxy cr = Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ICalibrationResultGHPLCollimationErrorProxy.getCalibrationResultGHPLCollimationError(calibrationResultProxy);
        yield return new Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration.CalibrationResultGreenHighPowerLaserCollimationError(cr.getGHPLCollimationError().getHorizontalAngle(), cr.getGHPLCollimationError().getVerticalAngle());
      }
    }
  }
}
}
