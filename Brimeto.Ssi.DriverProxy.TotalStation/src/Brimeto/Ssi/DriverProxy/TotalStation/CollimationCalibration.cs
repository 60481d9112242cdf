/*
 * Adapts a native collimation error calibration proxy to the calibration interface. Steps are
 * fetched from the proxy once and converted by a CalibrationStepMapper. Step-change events pass
 * through a listener bridge that is given that same mapper, so event steps and the Steps list are
 * mapped alike. Requirement types and parameters cross to the native side through MappingTable
 * maps, in both directions. No parameter types are offered, and CreateParameter rejects every
 * request.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class CollimationCalibration : Brimeto.Ssi.Interfaces.TotalStation.Calibration.CollimationErrorCalibration
    {
        private readonly ICollimationErrorCalibrationProxy _proxy;
        private readonly CalibrationStepMapper _stepMap;
        private readonly ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, CalibrationStepChangedListener> _bridgeListener;
        /// <summary>
        /// Stays null until Steps is first read; after that it holds the mapped list that every
        /// later read returns.
        /// </summary>
        private List<ICalibrationStep> _steps;
        /// <summary>
        /// Keeps the native step vector from the first Steps read for this object's lifetime, next
        /// to the list mapped from it.
        /// </summary>
        private ICalibrationStepVector _proxySteps;

        public CollimationCalibration(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, ICollimationErrorCalibrationProxy proxy)
        {
            _proxy = proxy;
            _stepMap = new CalibrationStepMapper(proxySensor);
            // The bridge is given the proxy's add and remove listener methods, which it uses to
            // register with the native side and unregister from it.
            _bridgeListener = new Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener>(proxySensor, proxy.addCalibrationStepChangedListener, proxy.removeCalibrationStepChangedListener);
        }

        public override sealed IEnumerable<ICalibrationStep> Steps
        {
            get
            {
                // The list is built only on the first read, so steps that the proxy reports
                // afterwards never show up here.
                if (_steps == null)
                {
                    _steps = new List<ICalibrationStep>();
                    _proxySteps = _proxy.getSteps();
                    foreach (var proxyStep in _proxySteps)
                    {
                        _steps.Add(_stepMap.MapStep(proxyStep));
                    }
                }

                return _steps;
            }
        }

        public override event EventHandler<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs> CalibrationStepChanged
        {
            add
            {
                _bridgeListener.Add(value);
                // Each subscription hands the bridge's listener this object's step mapper, the
                // same one that built Steps.
                _bridgeListener.GetListener().SetStepMapper(_stepMap);
            }

            remove
            {
                _bridgeListener.Remove(value);
            }
        }

        public override IEnumerable<CalibrationParameterType> ListSupportedParameterTypes()
        {
            // An empty array means no parameter types are supported, which agrees with
            // CreateParameter always throwing.
            return new CalibrationParameterType[0];
        }

        public override ICalibrationParameter CreateParameter(CalibrationParameterType type)
        {
            // Every type is refused, because ListSupportedParameterTypes offers none.
            throw new ArgumentException("Unsupported parameter", "type");
        }

        public override System.Collections.Generic.IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes()
        {
            // Because the method uses yield, this proxy call happens when enumeration starts, not
            // when the method is called, and it happens again on every new enumeration.
            CalibrationRequirementTypeVector proxyRequirementTypes = _proxy.listSupportedCalibrationRequirementTypes();
            foreach (var proxyRequirementType in proxyRequirementTypes)
            {
                CalibrationRequirementType requirementType = MappingTable<CalibrationRequirementTypeMap, CalibrationRequirementType, Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationRequirementTypeProxy>.Map.MapValueToKey(proxyRequirementType);
                yield return requirementType;
            }
        }

        public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type)
        {
            // Maps the interface type to its proxy value, asks the proxy, then turns the native
            // answer back into an interface requirement.
            return MappingTable<CalibrationRequirementTypeMap, CalibrationRequirementType, Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationRequirementTypeProxy>.Map.ToCalibrationRequirement(
                _proxy.getCalibrationRequirement(
                    MappingTable<CalibrationRequirementTypeMap, CalibrationRequirementType, Brimeto.Ssi.DriverProxy.Common.Wrapper.CalibrationRequirementTypeProxy>.Map.MapKeyToValue(type)));
        }

        public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type, IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationParameter> parameters)
        {
            // The parameters are ignored, so the result is always the same as the one-argument
            // overload.
            return GetCalibrationRequirement(type);
        }
        public override void RunCalibrationBlocking(IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationParameter> parameters)
        {
            // The parameters are converted through the parameter map before the native run, and
            // the caller blocks until that run returns.
            _proxy.runCalibrationBlocking(MappingTable<CalibrationParameterMap, CalibrationParameterType, CalibrationParameterTypeProxy>.Map.MapCalibrationParameters(parameters));
        }

        public override void EndRunCalibration(IAsyncResult asyncResult)
        {
            // Finishing an asynchronous run is left to AsyncHelper.EndMethod with the result the
            // caller supplies.
            AsyncHelper.EndMethod(asyncResult);
        }
    }
}
