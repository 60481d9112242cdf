/*
 * Presents a green high-power laser calibration proxy through the GreenHighPowerLaserCalibration
 * API. Steps are read from the proxy on first access, mapped through a CalibrationStepMapper and
 * cached. Step-change subscribers are registered through a listener bridge container, and its
 * listener is given the same mapper. This calibration takes no parameters or requirements, so
 * listing them returns nothing and requesting one throws. A run forwards the mapped parameters to
 * the proxy's blocking run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
  using System;

  using System.Collections.Generic;

  using System.Linq;

  using Brimeto.Ssi.DriverCommon;

  using Brimeto.Ssi.DriverProxy.Common.Bridge;

  using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;

  using Brimeto.Ssi.DriverProxy.Common.Wrapper;


  using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

  using Brimeto.Ssi.Interfaces.Calibration;

  using Brimeto.Ssi.Interfaces.TotalStation.Calibration;
  
  internal partial class GreenLaserCalibration : GreenHighPowerLaserCalibration {
    /// <summary>
    /// Stays null until the first read of Steps. It is never refreshed after that, so every later
    /// read returns the same mapped objects.
    /// </summary>
    private List<ICalibrationStep> steps;
    private IGreenHighPowerLaserCalibrationProxy calibrationProxy;
    
    /// <summary>
    /// Holds the vector returned by getSteps for as long as this object lives, next to the list
    /// mapped from it.
    /// </summary>
    private ICalibrationStepVector stepVector;
    private readonly CalibrationStepMapper stepMapper;
    /// <summary>
    /// Built from the proxy's add and remove listener delegates, so subscribing here registers a
    /// listener on the proxy.
    /// </summary>
    private ListenerBridgeContainer<CalibrationStepChangedEventArgs, CalibrationStepChangedListener> stepChangedListeners;

    public GreenLaserCalibration(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, IGreenHighPowerLaserCalibrationProxy proxy)
    {
        calibrationProxy = proxy;
        stepMapper = new CalibrationStepMapper(proxySensor);
        stepChangedListeners = new Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener>(proxySensor, proxy.addCalibrationStepChangedListener, proxy.removeCalibrationStepChangedListener);
    }

    public override event EventHandler<CalibrationStepChangedEventArgs> CalibrationStepChanged {
      add {
        this.stepChangedListeners.Add(value);
        // Runs after every Add, handing the container's listener the same mapper that Steps uses,
        // so steps in events and in Steps are mapped the same way.
        this.stepChangedListeners.GetListener().SetStepMapper(this.stepMapper);
      }

      remove => this.stepChangedListeners.Remove(value);
    }

    public sealed override IEnumerable<ICalibrationStep> Steps {
      get {
        // Lazy load: the proxy is called only once, on the first read.
        if (this.steps == null) {
          this.stepVector = this.calibrationProxy.getSteps();
          this.steps = new List<ICalibrationStep>();
          // The using block disposes the enumerator even if MapStep throws partway. In that case
          // steps is already non-null and stays partly filled.
          using(ICalibrationStepVector.ICalibrationStepVectorEnumerator calibrationStepVectorEnumerator = this.stepVector.GetEnumerator()) {
            while (calibrationStepVectorEnumerator.MoveNext())
            {
              ICalibrationStepProxy current = calibrationStepVectorEnumerator.Current;
              this.steps.Add(this.stepMapper.MapStep(current));
            }
          }
        }

        return this.steps;
      }
    }

    public override IEnumerable<CalibrationParameterType> ListSupportedParameterTypes() {
      return Enumerable.Empty<CalibrationParameterType>();
    }

    /// <summary>
    /// Always throws, which matches the empty list from ListSupportedParameterTypes.
    /// </summary>
    public override ICalibrationParameter CreateParameter(CalibrationParameterType type) {
      throw new ArgumentException("Unsupported parameter", "type");
    }

    public override IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes() {
      return Enumerable.Empty<CalibrationRequirementType>();
    }

    /// <summary>
    /// Always throws, because no requirement types are listed.
    /// </summary>
    public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type) {
      throw new ArgumentException("Unsupported CalibrationRequirement", "type");
    }

    /// <summary>
    /// Ignores the parameters and delegates, so this overload also always throws.
    /// </summary>
    public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type, IEnumerable<ICalibrationParameter> parameters) {
      return GetCalibrationRequirement(type);
    }

    /// <summary>
    /// The parameters are converted with CalibrationParameterMap before the call. The call returns
    /// only when the proxy's blocking run returns.
    /// </summary>
    public override void RunCalibrationBlocking(IEnumerable<ICalibrationParameter> parameters) {
      this.calibrationProxy.runCalibrationBlocking(CalibrationParameterMap.Map.MapCalibrationParameters(parameters));
    }

    public override void EndRunCalibration(IAsyncResult asyncResult) {
      AsyncHelper.EndMethod(asyncResult);
    }
  }
}
