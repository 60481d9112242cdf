/*
 * Adapts a native collimation and trunnion axis error calibration proxy to the calibration
 * interface, in the same way the collimation-only adapter does. The proxy is held in bih, and b
 * maps native steps. c bridges step-change events and gets b on each subscription. The mapped
 * steps in d and the native vector in e are filled on the first Steps read. Requirement types and
 * parameters cross through MappingTable maps, and no parameter types are supported.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using System.Linq;

using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
class CollimationTrunnionCalibration : CollimationAndTrunnionAxisErrorCalibration
{
  private readonly ICollimationAndTrunnionAxisErrorCalibrationProxy bih;
  public sealed override System.Collections.Generic.IEnumerable<ICalibrationStep> Steps
  {
    get
    {
      // The list is filled only while d is null, so later reads return the same list and ignore
      // any later proxy changes.
      if (this.d == null)
      {
        this.d = new List<ICalibrationStep>();
        // The native vector stays referenced in e for as long as this object lives.
        this.e = this.bih.getSteps();
        foreach (ICalibrationStepProxy calibrationStepProxy in this.e)
        {
          this.d.Add(this.b.MapStep(calibrationStepProxy));
        }
      }

      return this.d;
    }
  }
  public override System.Collections.Generic.IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes()
  {
    // The proxy is asked only when enumeration begins, and asked again on each new enumeration,
    // because of yield.
    foreach (CalibrationRequirementTypeProxy requirement in this.bih.listSupportedCalibrationRequirementTypes())
    {
      yield return MappingTable<CalibrationRequirementTypeMap, CalibrationRequirementType, CalibrationRequirementTypeProxy>.Map.MapValueToKey(requirement);
    }
  }

  private readonly CalibrationStepMapper b;
  public override event EventHandler<CalibrationStepChangedEventArgs> CalibrationStepChanged
  {
    add
    {
      this.c.Add(value);
      // Gives the bridge's listener the mapper b, which also built d, so steps from events and
      // from Steps are converted the same way.
      this.c.GetListener().SetStepMapper(this.b);
    }
    remove
    {
      this.c.Remove(value);
    }
  }
  private readonly ListenerBridgeContainer<CalibrationStepChangedEventArgs, CalibrationStepChangedListener> c;
  public override System.Collections.Generic.IEnumerable<CalibrationParameterType> ListSupportedParameterTypes()
  {
    // No parameter types are listed, which matches CreateParameter rejecting every type.
    return Enumerable.Empty<CalibrationParameterType>();
  }
  public override ICalibrationParameter CreateParameter(CalibrationParameterType type)
  {
    throw new ArgumentException("Unsupported parameter", "type");
  }
  public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type)
  {
    // Converts the type to its proxy value and turns the native answer back into an interface
    // requirement.
    return MappingTable<CalibrationRequirementTypeMap, CalibrationRequirementType, CalibrationRequirementTypeProxy>.Map.ToCalibrationRequirement(this.bih.getCalibrationRequirement(MappingTable<CalibrationRequirementTypeMap, CalibrationRequirementType, CalibrationRequirementTypeProxy>.Map.MapKeyToValue(type)));
  }

  public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type, System.Collections.Generic.IEnumerable<ICalibrationParameter> parameters)
  {
    // The parameters are dropped, so this gives the same result as the one-argument overload.
    return this.GetCalibrationRequirement(type);
  }

  public override void RunCalibrationBlocking(System.Collections.Generic.IEnumerable<ICalibrationParameter> parameters)
  {
    // Parameters go through the parameter map before the native run, which blocks the caller.
    this.bih.runCalibrationBlocking(MappingTable<CalibrationParameterMap, CalibrationParameterType, CalibrationParameterTypeProxy>.Map.MapCalibrationParameters(parameters));
  }
  private List<ICalibrationStep> d;
  private ICalibrationStepVector e;

  public CollimationTrunnionCalibration(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, ICollimationAndTrunnionAxisErrorCalibrationProxy proxy)
  {
      bih = proxy;
      b = new CalibrationStepMapper(proxySensor);
      // The bridge registers with the native side and unregisters from it through the proxy's add
      // and remove listener methods passed here.
      c = new Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener>(proxySensor, proxy.addCalibrationStepChangedListener, proxy.removeCalibrationStepChangedListener);
  }
  public override void EndRunCalibration(IAsyncResult asyncResult)
  {
    // Finishing an asynchronous run is delegated to AsyncHelper.EndMethod.
    AsyncHelper.EndMethod(asyncResult);
  }
}
}
