/*
 * Presents a trunnion-axis-error calibration proxy through the TrunnionAxisErrorCalibration API.
 * Steps are fetched once, mapped through a CalibrationStepMapper and cached. Step-change
 * subscriptions go through a listener bridge container whose listener shares that mapper. Unlike
 * the green laser wrapper, requirements come from the proxy: requirement types are translated in
 * both directions by CalibrationRequirementTypeMap. Parameters are not supported, though
 * RunCalibrationBlocking still forwards whatever it is given after mapping.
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
  
  internal partial class TrunnionAxisCalibration : TrunnionAxisErrorCalibration {
    private readonly ITrunnionAxisErrorCalibrationProxy calibrationProxy;
    private readonly CalibrationStepMapper stepMapper;
    private readonly ListenerBridgeContainer<CalibrationStepChangedEventArgs, CalibrationStepChangedListener> stepChangedListeners;
    /// <summary>
    /// Null until Steps is first read. It is not marked readonly because it is filled lazily, along
    /// with stepVector.
    /// </summary>
    private List<ICalibrationStep> steps;
    /// <summary>
    /// Keeps the vector from getSteps alive next to the mapped list.
    /// </summary>
    private ICalibrationStepVector stepVector;

    public TrunnionAxisCalibration(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, ITrunnionAxisErrorCalibrationProxy proxy)
    {
        calibrationProxy = proxy;
        stepMapper = new CalibrationStepMapper(proxySensor);
        // The proxy's add and remove delegates let the container register and unregister its
        // listener on the proxy.
        stepChangedListeners = new Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener>(proxySensor, proxy.addCalibrationStepChangedListener, proxy.removeCalibrationStepChangedListener);
    }

    public sealed override IEnumerable<ICalibrationStep> Steps {
      get {
        // Only the first read calls getSteps, and later reads return the cached list unchanged.
        if (this.steps == null) {
          this.stepVector = this.calibrationProxy.getSteps();
          this.steps = new List<ICalibrationStep>();
          // The using block releases the enumerator even if mapping a step throws. The list
          // assigned before the loop then remains partly filled.
          using(ICalibrationStepVector.ICalibrationStepVectorEnumerator calibrationStepVectorEnumerator = this.stepVector.GetEnumerator()) {
            while (calibrationStepVectorEnumerator.MoveNext())
            {
              ICalibrationStepProxy current = calibrationStepVectorEnumerator.Current;
              // Trunnion-axis-error steps come back from CalibrationStepMapper as StepResultMapper
              // objects, and other steps come from the base mapping.
              this.steps.Add(this.stepMapper.MapStep(current));
            }
          }
        }

        return this.steps;
      }
    }

    public override event EventHandler<CalibrationStepChangedEventArgs> CalibrationStepChanged {
      add {
        this.stepChangedListeners.Add(value);
        // Called after every Add, so the listener always has this object's mapper, whichever
        // subscriber came first.
        this.stepChangedListeners.GetListener().SetStepMapper(this.stepMapper);
      }

      remove => this.stepChangedListeners.Remove(value);
    }

    public override IEnumerable<CalibrationParameterType> ListSupportedParameterTypes() {
      return Enumerable.Empty<CalibrationParameterType>();
    }

    public override ICalibrationParameter CreateParameter(CalibrationParameterType type) {
      // Always throws, since ListSupportedParameterTypes is empty.
      throw new ArgumentException("Unsupported parameter", "type");
    }

    /// <summary>
    /// Because this is an iterator, the proxy is queried only when enumeration starts, and again on
    /// every new enumeration.
    /// </summary>
    public override IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes() {
      CalibrationRequirementTypeVector requirementTypes = this.calibrationProxy.listSupportedCalibrationRequirementTypes();
      foreach (CalibrationRequirementTypeProxy requirementType in requirementTypes) {
        // Translates each proxy value into the public requirement type, the reverse of the lookup
        // in GetCalibrationRequirement.
        yield return CalibrationRequirementTypeMap.Map.MapValueToKey(requirementType);
      }
    }

    public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type) {
      // The public type is mapped to its proxy value, the proxy is queried, and its answer is
      // converted back with ToCalibrationRequirement.
      return CalibrationRequirementTypeMap.Map.ToCalibrationRequirement(calibrationProxy.getCalibrationRequirement(CalibrationRequirementTypeMap.Map.MapKeyToValue(type)));
    }

    public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type, IEnumerable<ICalibrationParameter> parameters) {
      // The parameters are ignored, so both overloads return the same requirement for a given
      // type.
      return GetCalibrationRequirement(type);
    }

    public override void RunCalibrationBlocking(IEnumerable<ICalibrationParameter> parameters) {
      // Parameters pass through CalibrationParameterMap first. The call blocks until the proxy's
      // run finishes.
      this.calibrationProxy.runCalibrationBlocking(CalibrationParameterMap.Map.MapCalibrationParameters(parameters));
    }

    public override void EndRunCalibration(IAsyncResult asyncResult) {
      // Finishing an asynchronous run is left entirely to AsyncHelper.EndMethod.
      AsyncHelper.EndMethod(asyncResult);
    }
  }
}
