/*
 * Adapts a native automatic autolock calibration proxy to the public AutolockCalibrationAutomatic
 * API by translating enums, parameters, steps and requirements in both directions through mapping
 * tables. Steps are fetched from the proxy once and cached after being converted by a step mapper
 * built from the sensor. The same mapper is handed to the step-changed listener, so event
 * subscribers and Steps readers see steps converted the same way. Requirement types are translated
 * through CalibrationRequirementTypeMap, whose ToCalibrationRequirement turns a generic proxy
 * requirement into a typed min/max requirement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Implementation of <see cref="AutolockCalibrationAutomatic">Brimeto.Ssi.Interfaces.Totalstation.Calibration.AutolockCalibrationAutomatic</see>.
    /// </summary>
    internal class AutolockCalibration2 : AutolockCalibrationAutomatic
    {
        private readonly IAutolockAutomaticCalibrationProxy _proxy;
        /// <summary>
        /// Created once per instance from the proxy sensor and shared by Steps and the step-changed
        /// listener.
        /// </summary>
        private readonly CalibrationStepMapper _stepMapper;

        /// <summary>
        /// Null until Steps is first read, then holds the mapped steps for every later read.
        /// </summary>
        private List<ICalibrationStep> _steps;
        private ICalibrationStepVector _nativeSteps;

        public AutolockCalibration2(Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, IAutolockAutomaticCalibrationProxy proxy)
        {
            _proxy = proxy;
            _stepMapper = new CalibrationStepMapper(proxySensor);
        }

        private readonly ListenerBridgeContainer<CalibrationStepChangedEventArgs,
            CalibrationStepChangedListener>
            _calibrationStepChangedListener;

        public sealed override IEnumerable<ICalibrationStep> Steps
        {
            get
            {
                // Lazy fill: only the first read calls getSteps on the proxy, and later reads
                // return the same list without querying the device again.
                if (_steps == null)
                {
                    _steps = new List<ICalibrationStep>();
                    _nativeSteps = _proxy.getSteps();

                    // Each native step is converted one to one, so the list keeps the proxy's step
                    // order and count.
                    foreach (var nativeStep in _nativeSteps)
                        _steps.Add(_stepMapper.MapStep(nativeStep));
                }

                return _steps;
            }
        }

        public override event EventHandler<CalibrationStepChangedEventArgs> CalibrationStepChanged
        {
            add
            {
                _calibrationStepChangedListener.Add(value);
                // Runs after every add, handing the listener the same mapper that Steps uses.
                _calibrationStepChangedListener.GetListener().SetStepMapper(_stepMapper);
            }
            remove
                => _calibrationStepChangedListener.Remove(value);
        }

        public override IEnumerable<CalibrationParameterType> ListSupportedParameterTypes()
        {
            // Iterator method: the proxy is queried only when the result is enumerated, and again
            // on each enumeration.
            foreach (var type in _proxy.listSupportedCalibrationParameterTypes())
                yield return CalibrationParameterMap.Map.MapValueToKey(type);
        }

        public override ICalibrationParameter CreateParameter(CalibrationParameterType type)
        {
            // IgnoreWarning is the only type this method builds; the native parameter is created
            // through the proxy and wrapped.
            if (type == CalibrationParameterType.IgnoreWarning)
            {
                return new CalibrationParameterIgnoreWarning(
                    _proxy.createParameter(CalibrationParameterMap.Map.MapKeyToValue(type)));
            }

            // Every other type ends here, whatever ListSupportedParameterTypes reports.
            throw new NotSupportedException("Calibration parameter type is not supported");
        }

        public override IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes()
        {
            foreach (var type in _proxy.listSupportedCalibrationRequirementTypes())
                yield return CalibrationRequirementTypeMap.Map.MapValueToKey(type);
        }

        public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type)
        {
            // Translates the public type to the proxy enum, asks the proxy for the requirement,
            // then converts the result to a typed requirement.
            return CalibrationRequirementTypeMap.Map.ToCalibrationRequirement(_proxy.getCalibrationRequirement(CalibrationRequirementTypeMap.Map.MapKeyToValue(type)));
        }

        public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type,
            IEnumerable<ICalibrationParameter> parameters)
        {
            // The parameters are not passed on; this returns the same result as the overload
            // without parameters.
            return GetCalibrationRequirement(type);
        }

        public override void RunCalibrationBlocking(IEnumerable<ICalibrationParameter> parameters)
        {
            // Public parameters are converted to their native form before the call, which returns
            // only when the proxy's calibration finishes.
            _proxy.runCalibrationBlocking(
                CalibrationParameterMap.Map.MapCalibrationParameters(parameters));
        }

        public override void EndRunCalibration(IAsyncResult asyncResult)
        {
            // Completes an asynchronous run by handing the IAsyncResult to the shared helper.
            AsyncHelper.EndMethod(asyncResult);
        }


    }
    /// <summary>
    /// Implementation of table for <see cref="T:Brimeto.Ssi.Interfaces.TotalStation.Calibration.CalibrationRequirementType" />.
    /// </summary>
    internal class CalibrationRequirementTypeMap : MappingTable<CalibrationRequirementTypeMap,
        CalibrationRequirementType, CalibrationRequirementTypeProxy>
    {
        /// <inheritdoc />
        protected override void Fill()
        {
            // Each Add pairs a public requirement type with its proxy counterpart; these two pairs
            // are the only types either direction of the map can translate.
            Add(CalibrationRequirementTypeTotalstation.SlopeDistance,
                CalibrationRequirementTypeProxy.SlopeDistance);
            Add(CalibrationRequirementTypeTotalstation.VerticalAngle,
                CalibrationRequirementTypeProxy.VerticalAngle);
        }

        /// <summary>
        /// Map from proxy requirement to the totalstation bridge requirement.
        /// </summary>
        /// <param name="calibrationRequirementProxy">Proxy requirement.</param>
        /// <returns><see cref="T:Brimeto.Ssi.Interfaces.Calibration.ICalibrationRequirement" />.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>
        /// <paramref name="calibrationRequirementProxy" /> has invalid value.
        /// </para>
        /// </exception>
        public ICalibrationRequirement ToCalibrationRequirement(ICalibrationRequirementProxy calibrationRequirementProxy)
        {
            // The proxy reports its concrete kind through getType, which selects the matching
            // typed conversion below.
            switch (calibrationRequirementProxy.getType())
            {
                case CalibrationRequirementTypeProxy.VerticalAngle:
                    {
                        // Converts the generic proxy to its vertical-angle form so the min and max
                        // limits can be read.
                        var proxy = ICalibrationRequirementVerticalAngleProxy.getCalibrationRequirementVerticalAngle(calibrationRequirementProxy);
                        return new CalibrationRequirementVerticalAngle(proxy.getVerticalAngleMin(),
                            proxy.getVerticalAngleMax());
                    }
                case CalibrationRequirementTypeProxy.SlopeDistance:
                    {
                        var proxy = ICalibrationRequirementSlopeDistanceProxy.getCalibrationRequirementSlopeDistance(calibrationRequirementProxy);
                        return new CalibrationRequirementSlopeDistance(proxy.getSlopeDistanceMin(),
                            proxy.getSlopeDistanceMax());
                    }
                default:
                    // Raised for any proxy type other than VerticalAngle or SlopeDistance.
                    throw new ArgumentOutOfRangeException();
            }
        }

    }
}
