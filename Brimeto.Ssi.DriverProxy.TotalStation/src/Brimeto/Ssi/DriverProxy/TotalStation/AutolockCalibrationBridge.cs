/*
 * Adapts an autolock calibration proxy to the public AutolockCalibration type. Steps, parameter
 * types, requirement types and requirements are fetched from the proxy and converted with a step
 * mapper and two lookup maps. Event subscriptions pass through a listener container that registers
 * with the proxy, and each add also gives that container's listener the step mapper so it can
 * translate step changes. The step list is built on the first read of Steps and then reused.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class AutolockCalibrationBridge: Brimeto.Ssi.Interfaces.TotalStation.Calibration.AutolockCalibration
    {
        private readonly IAutolockCalibrationProxy _autolockProxy;
        /// <summary>
        /// Null until Steps is first read; after that it holds the mapped steps and is not rebuilt.
        /// </summary>
        private List<ICalibrationStep> _steps;

        private readonly CalibrationStepMapper _stepMapper;
        private readonly ListenerBridgeContainer<CalibrationStepChangedEventArgs, CalibrationStepChangedListener> _calibrationStepChanged;

        public override event EventHandler<CalibrationStepChangedEventArgs> CalibrationStepChanged
        {
            add
            {
                _calibrationStepChanged.Add(value);
                // Runs after each Add, so the container's listener receives the step mapper on
                // every subscription; removing a handler leaves the listener untouched.
                _calibrationStepChanged.GetListener().SetStepMapper(_stepMapper);
            }
            remove
            {
                _calibrationStepChanged.Remove(value);
            }
        }

        /// <summary>
        /// Assigned together with _steps on the first read of Steps and kept in a field for the
        /// life of the bridge.
        /// </summary>
        private ICalibrationStepVector _stepVector;

        public AutolockCalibrationBridge(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, IAutolockCalibrationProxy proxy)
        {
            _autolockProxy = proxy;
            _stepMapper = new CalibrationStepMapper(proxySensor);
            // The container gets the proxy's add and remove listener methods so it can register
            // and unregister its listener on the proxy.
            _calibrationStepChanged = new Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener>(proxySensor, proxy.addCalibrationStepChangedListener, proxy.removeCalibrationStepChangedListener);
        }

        public sealed override IEnumerable<ICalibrationStep> Steps
        {
            get
            {
                // The first read fetches the proxy vector and maps each entry in order; later
                // reads return the same list without calling the proxy.
                if (_steps == null)
                {
                    _stepVector = _autolockProxy.getSteps();

                    _steps = new List<ICalibrationStep>();

                    foreach (ICalibrationStepProxy stepProxy in _stepVector)
                    {
                        _steps.Add(_stepMapper.MapStep(stepProxy));
                    }
                }
                return _steps;
            }
        }

        public override IEnumerable<CalibrationParameterType> ListSupportedParameterTypes()
        {
            foreach (CalibrationParameterTypeProxy parameterTypeProxy in _autolockProxy.listSupportedCalibrationParameterTypes())
            {
                yield return CalibrationParameterMap.Map.MapValueToKey(parameterTypeProxy);
            }
        }

        public override ICalibrationParameter CreateParameter(CalibrationParameterType type)
        {
            // IgnoreWarning is the only type handled; any other value throws NotSupportedException
            // without contacting the proxy.
            if (type == CalibrationParameterType.IgnoreWarning)
            {
                return new CalibrationParameterIgnoreWarning(
                    _autolockProxy.createParameter(CalibrationParameterMap.Map.MapKeyToValue(type)));
            }

            throw new NotSupportedException("Calibration parameter type is not supported");
        }

        /// <inheritdoc />
        public override IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes()
        {
            foreach (CalibrationRequirementTypeProxy requirementType in _autolockProxy.listSupportedCalibrationRequirementTypes())
            {
                yield return CalibrationRequirementTypeMap.Map.MapValueToKey(requirementType);
            }
        }

        public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type)
        {
            // The type is converted to its proxy value, sent to the proxy, and the proxy's result
            // is converted back by the same map.
            return CalibrationRequirementTypeMap.Map.ToCalibrationRequirement(_autolockProxy.getCalibrationRequirement(CalibrationRequirementTypeMap.Map.MapKeyToValue(type)));
        }

        /// <inheritdoc />
        public override ICalibrationRequirement GetCalibrationRequirement(
          CalibrationRequirementType type,
          IEnumerable<ICalibrationParameter> parameters)
        {
            // The parameters are not used, so the result matches the single-argument overload for
            // the same type.
            return GetCalibrationRequirement(type);
        }

        public override void RunCalibrationBlocking(IEnumerable<ICalibrationParameter> parameters)
        {
            // The parameters are converted in one call by the map, and this returns when the
            // proxy's blocking run returns.
            _autolockProxy.runCalibrationBlocking(CalibrationParameterMap.Map.MapCalibrationParameters(parameters));
        }

        public override void EndRunCalibration(IAsyncResult asyncResult)
        {
            // Completing the asynchronous run is left to AsyncHelper.EndMethod with the caller's
            // IAsyncResult.
            AsyncHelper.EndMethod(asyncResult);
        }
    }
}
