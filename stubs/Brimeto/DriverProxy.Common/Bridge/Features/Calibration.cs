// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration), which can't be had:
// the calibration feature over the native calibration proxies, written from its callers in Brimeto.Ssi.DriverProxy.TotalStation, with only the
// members they use.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration
{
    /// <summary>
    /// The calibration feature of a sensor: each calibration the native sensor offers, turned into the SDK's
    /// calibration by <see cref="MapCalibration"/>, which a driver overrides for its own kinds.
    /// </summary>
    public class SsiCalibration : SsiCalibrationBase
    {
        private readonly ISsiCalibrationProxy calibrationProxy;
        private List<CalibrationContainer> calibrations;

        public SsiCalibration(ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            ProxySensor = proxySensor;
            calibrationProxy = ISsiCalibrationProxy.getSsiCalibration(interfaceProxy);
        }

        protected ProxySensor ProxySensor { get; }

        /// <summary>The calibrations the instrument offers, made once; the active type is read anew each time.</summary>
        protected override IEnumerable<CalibrationContainer> Calibrations
        {
            get
            {
                ActiveCalibrationType = MapCalibrationType(calibrationProxy.getActiveCalibrationType());
                if (calibrations == null)
                {
                    using (ICalibrationContainerVector proxies = calibrationProxy.listSupportedCalibrations())
                        calibrations = proxies.Select(MapCalibration).Where(c => c != null).ToList();
                }
                return calibrations;
            }
        }

        /// <summary>The SDK calibration over a native one; null for a kind this sensor doesn't know.</summary>
        protected virtual CalibrationContainer MapCalibration(ICalibrationContainerProxy calibrationContainerProxy)
        {
            return null;
        }

        protected virtual CalibrationType MapCalibrationType(CalibrationTypeProxy calibrationTypeProxy)
        {
            return CalibrationType.None;
        }
    }

    /// <summary>A step of a native calibration.</summary>
    public class CalibrationStep : ICalibrationStep, IProxyObjectHolder<ICalibrationStepProxy>
    {
        public CalibrationStep(ProxySensor proxySensor, ICalibrationStepProxy proxyObject)
        {
            ProxySensor = proxySensor;
            ProxyObject = proxyObject;
        }

        public event EventHandler<CalibrationStateChangedEventArgs> StateChanged;

        protected ProxySensor ProxySensor { get; }

        public ICalibrationStepProxy ProxyObject { get; }

        public void UpdateFromProxy()
        {
        }

        protected void OnStateChanged(CalibrationStateChangedEventArgs e) => StateChanged?.Invoke(this, e);
    }

    public class CalibrationStepAutomatic : CalibrationStep, ICalibrationStepAutomatic
    {
        public CalibrationStepAutomatic(ProxySensor proxySensor, ICalibrationStepProxy proxyObject) : base(proxySensor, proxyObject)
        {
        }
    }

    public class CalibrationStepManual : CalibrationStep, ICalibrationStepManual
    {
        public CalibrationStepManual(ProxySensor proxySensor, ICalibrationStepProxy proxyObject) : base(proxySensor, proxyObject)
        {
        }

        public void Confirm() => ProxyObject.confirm();

        public void Cancel() => ProxyObject.cancel();
    }

    /// <summary>A step that gives results; a driver maps the native results of its kinds in <see cref="MapResults"/>.</summary>
    public abstract class CalibrationStepResult : CalibrationStep, ICalibrationStepResult
    {
        protected CalibrationStepResult(ProxySensor proxySensor, ICalibrationStepProxy proxyObject) : base(proxySensor, proxyObject)
        {
        }

        /// <summary>The step's results, read from the native step.</summary>
        public IEnumerable<ICalibrationResult> Results => MapResults(ProxyObject.getResults()).ToList();

        protected abstract IEnumerable<ICalibrationResult> MapResults(ICalibrationResultVector calibrationResults);
    }

    /// <summary>Turns native calibration steps into the SDK's; a driver overrides it for its own kinds of step.</summary>
    public class StepMapper
    {
        public StepMapper(ProxySensor proxySensor)
        {
            ProxySensor = proxySensor;
        }

        protected ProxySensor ProxySensor { get; }

        public virtual ICalibrationStep MapStep(ICalibrationStepProxy step)
        {
            switch (step.getType())
            {
                case CalibrationStepTypeProxy.Automatic:
                    return new CalibrationStepAutomatic(ProxySensor, step);
                case CalibrationStepTypeProxy.Manual:
                    return new CalibrationStepManual(ProxySensor, step);
                default:
                    return new CalibrationStep(ProxySensor, step);
            }
        }
    }

    /// <summary>Turns the native step-changed callbacks of a calibration into <see cref="CalibrationStepChangedEventArgs"/>.</summary>
    public class CalibrationStepChangedListener : ICalibrationStepChangedListenerProxy, IListenerBridge<CalibrationStepChangedEventArgs>
    {
        private StepMapper stepMapper;

        public IEventInvokeQueue<CalibrationStepChangedEventArgs> EventInvokeQueue { get; set; }

        public EventHandler<CalibrationStepChangedEventArgs> EventHandler { get; set; }

        /// <summary>Sets the mapper the native steps are turned into the SDK's with.</summary>
        public void SetStepMapper(StepMapper mapper)
        {
            stepMapper = mapper;
        }

        public override void calibrationStepChanged(ICalibrationStepProxy step)
        {
            var queue = EventInvokeQueue;
            var mapper = stepMapper;
            if (queue == null || mapper == null)
                return;
            queue.Enqueue(new CalibrationStepChangedEventArgs(mapper.MapStep(step)));
        }
    }

    /// <summary>The calibration parameter that makes a calibration go on past its warnings.</summary>
    public class CalibrationParameterIgnoreWarning : ICalibrationParameter, IProxyObjectHolder<ICalibrationParameterProxy>
    {
        public CalibrationParameterIgnoreWarning(ICalibrationParameterProxy proxyObject)
        {
            ProxyObject = proxyObject;
        }

        public CalibrationParameterType Type => CalibrationParameterType.IgnoreWarning;

        public ICalibrationParameterProxy ProxyObject { get; }

        public void UpdateFromProxy()
        {
        }
    }

    public class CalibrationParameterMap : MappingTable<CalibrationParameterMap, CalibrationParameterType, CalibrationParameterTypeProxy>
    {
        protected override void Fill()
        {
            Add(CalibrationParameterType.IgnoreWarning, CalibrationParameterTypeProxy.CPT_IgnoreWarning);
        }

        /// <summary>The native vector of the parameters' proxies; each parameter must be one a calibration made.</summary>
        public ICalibrationParameterVector MapCalibrationParameters(IEnumerable<ICalibrationParameter> parameters)
        {
            var vector = new ICalibrationParameterVector();
            foreach (ICalibrationParameter parameter in parameters ?? Enumerable.Empty<ICalibrationParameter>())
            {
                if (!(parameter is IProxyObjectHolder<ICalibrationParameterProxy> holder))
                    throw new ArgumentException("Unknown ICalibrationParameter subclass", nameof(parameters));
                vector.Add(holder.ProxyObject);
            }
            return vector;
        }
    }
}
