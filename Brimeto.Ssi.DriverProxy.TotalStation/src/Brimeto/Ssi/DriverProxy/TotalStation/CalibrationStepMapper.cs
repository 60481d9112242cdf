/*
 * Converts driver-side calibration step proxies into public calibration steps. Total-station
 * trunnion-axis-error steps become StepResultMapper instances, and every other step type is handed
 * to the base StepMapper.
 */
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
  using Brimeto.Ssi.DriverProxy.Common.Bridge;

  using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;

  using Brimeto.Ssi.DriverProxy.Common.Wrapper;


  using Brimeto.Ssi.Interfaces.Calibration;
  
  internal class CalibrationStepMapper : StepMapper {
    public CalibrationStepMapper(ProxySensor proxySensor) : base(proxySensor) {
    }

    public override ICalibrationStep MapStep(ICalibrationStepProxy step) {
      // The step type is checked before the base mapping so that this step type is never given to
      // the general mapping.
      if (step.getType() == CalibrationStepTypeProxy.TotalStationTrunnionAxisErrorProxy) {
        return new StepResultMapper(ProxySensor, step);
      }

      return base.MapStep(step);
    }
  }
}
