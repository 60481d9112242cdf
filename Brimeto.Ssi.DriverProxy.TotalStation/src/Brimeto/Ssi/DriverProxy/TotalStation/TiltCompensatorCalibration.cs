/*
 * Presents a native tilt compensator calibration proxy as a CompensatorCalibration. Steps are
 * fetched from the proxy once and mapped through a CalibrationStepMapper, and the same mapper
 * instance is given to the step-changed listener. Step-changed events are bridged to the proxy's
 * add and remove listener calls through a ListenerBridgeContainer. The calibration offers no
 * parameters and no requirements. Running it forwards the mapped parameters to the proxy's
 * blocking run.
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
    internal class TiltCompensatorCalibration : Brimeto.Ssi.Interfaces.TotalStation.Calibration.CompensatorCalibration
    {
        private readonly ITiltCompensatorCalibrationProxy _proxy;
        private readonly CalibrationStepMapper _stepMap;
        private readonly ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, CalibrationStepChangedListener> _bridgeListener;
        private List<ICalibrationStep> _steps;
        /// <summary>
        /// Holds the proxy vector that the cached steps were mapped from.
        /// </summary>
        private ICalibrationStepVector _proxySteps;

        public TiltCompensatorCalibration(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, ITiltCompensatorCalibrationProxy proxy)
        {
            _proxy = proxy;
            _stepMap = new CalibrationStepMapper(proxySensor);
            _bridgeListener = new Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<Brimeto.Ssi.Interfaces.Calibration.CalibrationStepChangedEventArgs, Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration.CalibrationStepChangedListener>(proxySensor, proxy.addCalibrationStepChangedListener, proxy.removeCalibrationStepChangedListener);
        }

        public override sealed IEnumerable<ICalibrationStep> Steps
        {
            get
            {
                // The list is built only on the first read; every later read returns the same list
                // without asking the proxy again.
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
                // Runs after Add on every subscription, so the listener the container now holds
                // gets this instance's step mapper.
                _bridgeListener.GetListener().SetStepMapper(_stepMap);
            }

            remove
            {
                _bridgeListener.Remove(value);
            }
        }

        public override IEnumerable<CalibrationParameterType> ListSupportedParameterTypes()
        {
            // Returns an empty array, because no parameter types are offered; this matches
            // CreateParameter, which rejects every type.
            return new CalibrationParameterType[0];
        }

        public override ICalibrationParameter CreateParameter(CalibrationParameterType type)
        {
            throw new ArgumentException("Unsupported parameter", "type");
        }

        public override System.Collections.Generic.IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes()
        {
            return new CalibrationRequirementType[0];
        }

        public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type)
        {
            throw new ArgumentException("Unsupported CalibrationRequirement", "type");
        }

        /// <summary>
        /// The parameters are ignored and the call falls through to the single-argument overload,
        /// so it also throws for any type.
        /// </summary>
        public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type, IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationParameter> parameters)
        {
            return GetCalibrationRequirement(type);
        }

        public override void RunCalibrationBlocking(IEnumerable<Brimeto.Ssi.Interfaces.Calibration.ICalibrationParameter> parameters)
        {
            // Parameters are converted to their proxy form through the CalibrationParameterMap
            // table before the blocking proxy call.
            _proxy.runCalibrationBlocking(MappingTable<CalibrationParameterMap, CalibrationParameterType, CalibrationParameterTypeProxy>.Map.MapCalibrationParameters(parameters));
        }

        public override void EndRunCalibration(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }
    }
}
