/*
 * Adapts a native automatic field-calibration proxy for a total station to the public
 * FieldCalibrationAutomatic API by forwarding each call to the proxy. Enum values cross the
 * boundary through MappingTable lookups: public keys become proxy values on the way in, and proxy
 * values become keys on the way out. Steps are read from the native side once and mapped into a
 * cached list. The same step mapper goes to the step-changed listener, so events and the Steps
 * property produce mapped steps the same way. Creating a parameter works only for IgnoreWarning.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Xml.Serialization;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class FieldCalibrationAdapter : Brimeto.Ssi.Interfaces.TotalStation.Calibration.FieldCalibrationAutomatic
    {
        readonly Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IFieldCalibrationAutomaticProxy nativeCalibration;
        readonly CalibrationStepMapper stepMapper;

        /// <summary>
        /// Mapped steps cache; null until Steps is first read, and never cleared afterwards.
        /// </summary>
        List<Brimeto.Ssi.Interfaces.Calibration.ICalibrationStep> steps;
        /// <summary>
        /// Native vector the cached steps were mapped from, kept in a field for as long as the
        /// adapter lives.
        /// </summary>
        Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationStepVector stepVector;

        /// <summary>
        /// The container subscribes to native step-change notifications through the add and remove
        /// delegates passed in the constructor.
        /// </summary>
        readonly Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener> stepChangedListeners;

        public FieldCalibrationAdapter(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IFieldCalibrationAutomaticProxy proxy)
        {
            nativeCalibration = proxy;
            // One mapper instance is shared by Steps and the step-changed listener.
            stepMapper = new CalibrationStepMapper(proxySensor);
            stepChangedListeners = new Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener>(proxySensor, proxy.addCalibrationStepChangedListener, proxy.removeCalibrationStepChangedListener);
        }

        public sealed override System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationStep> Steps
        {
            get
            {
                // The first read fetches and maps the native steps. Later reads return the same
                // list instance without asking the proxy again, so the result reflects the steps
                // as they were at that first read.
                if (steps == null)
                {
                    stepVector = nativeCalibration.getSteps();

                    steps = new List<Brimeto.Ssi.Interfaces.Calibration.ICalibrationStep>();

                    foreach (var step in stepVector)
                        steps.Add(stepMapper.MapStep(step));
                }

                return steps;
            }
        }

        public override event EventHandler<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs> CalibrationStepChanged
        {
            add
            {
                stepChangedListeners.Add(value);
                // Runs after every subscription and gives the container's listener the same mapper
                // that Steps uses, so native steps in events are converted consistently.
                stepChangedListeners.GetListener().SetStepMapper(stepMapper);
            }
            remove
            {
                stepChangedListeners.Remove(value);
            }
        }

        public override IEnumerable<Brimeto.Ssi.Interfaces.Calibration.CalibrationParameterType> ListSupportedParameterTypes()
        {
            // This is an iterator, so the native list is requested only when the result is
            // enumerated, and again on each new enumeration.
            foreach (var item in nativeCalibration.listSupportedCalibrationParameterTypes())
                yield return Brimeto.Ssi.DriverCommon.MappingTable<Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationParameterMap, Brimeto.Ssi.Interfaces
                .Calibration.CalibrationParameterType, Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationParameterTypeProxy>.Map.MapValueToKey(item);
        }

        public override Brimeto.Ssi.Interfaces.Calibration.ICalibrationParameter CreateParameter(Brimeto.Ssi.Interfaces.Calibration.CalibrationParameterType type)
        {
            // IgnoreWarning is the only accepted type. Any other value throws, even if
            // ListSupportedParameterTypes reported it.
            if (type == Brimeto.Ssi.Interfaces.Calibration.CalibrationParameterType.IgnoreWarning)
            {
                var param = nativeCalibration.createParameter(Brimeto.Ssi.DriverCommon.MappingTable<Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration
                    .CalibrationParameterMap, Brimeto.Ssi.Interfaces.Calibration.CalibrationParameterType, Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationParameterTypeProxy>
                    .Map.MapKeyToValue(type));

                // Wraps the native parameter so callers can pass it back in
                // RunCalibrationBlocking.
                return new Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationParameterIgnoreWarning(param);
            }

            throw new NotSupportedException("Calibration parameter type is not supported");
        }

        public override IEnumerable<Brimeto.Ssi.Interfaces.Calibration.CalibrationRequirementType> ListSupportedCalibrationRequirementTypes()
        {
            // Deferred like ListSupportedParameterTypes: each proxy value is translated back to
            // its public requirement type during enumeration.
            foreach (var item in nativeCalibration.listSupportedCalibrationRequirementTypes())
                yield return Brimeto.Ssi.DriverCommon.MappingTable<CalibrationRequirementTypeMap,
                    Brimeto.Ssi.Interfaces.Calibration.CalibrationRequirementType,
                    Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationRequirementTypeProxy>
                .Map.MapValueToKey(item);
        }

        public override Brimeto.Ssi.Interfaces.Calibration.ICalibrationRequirement GetCalibrationRequirement(Brimeto.Ssi.Interfaces.Calibration.CalibrationRequirementType type)
        {
            // The public type is mapped to its proxy value for the query, and the native result is
            // then converted back into an ICalibrationRequirement.
            var requirement = nativeCalibration.getCalibrationRequirement(Brimeto.Ssi.DriverCommon.MappingTable<CalibrationRequirementTypeMap,
                    Brimeto.Ssi.Interfaces.Calibration.CalibrationRequirementType,
                    Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationRequirementTypeProxy>
                .Map.MapKeyToValue(type));

            return Brimeto.Ssi.DriverCommon.MappingTable<CalibrationRequirementTypeMap,
                    Brimeto.Ssi.Interfaces.Calibration.CalibrationRequirementType,
                    Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationRequirementTypeProxy>
                .Map.ToCalibrationRequirement(requirement);
        }

        public override Brimeto.Ssi.Interfaces.Calibration.ICalibrationRequirement GetCalibrationRequirement(Brimeto.Ssi.Interfaces.Calibration.CalibrationRequirementType type, IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationParameter> parameters)
        {
            // The parameters are ignored, so this returns the same result as the single-argument
            // overload.
            return GetCalibrationRequirement(type);
        }

        public override void RunCalibrationBlocking(IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationParameter> parameters)
        {
            // The public parameters are converted to their proxy form in a single mapping call,
            // and the call blocks until the native calibration returns.
            nativeCalibration.runCalibrationBlocking(Brimeto.Ssi.DriverCommon.MappingTable<Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration
                    .CalibrationParameterMap, Brimeto.Ssi.Interfaces.Calibration.CalibrationParameterType, Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationParameterTypeProxy>
                    .Map.MapCalibrationParameters(parameters));
        }

        public override void EndRunCalibration(IAsyncResult asyncResult)
        {
            // Completes an asynchronous run by passing the given result to AsyncHelper.EndMethod.
            Brimeto.Ssi.DriverCommon.AsyncHelper.EndMethod(asyncResult);
        }
    }
}
