/*
 * Wraps native total-station measurement objects in the managed measurement API.
 * MeasurePointsAdapter checks that the sensor is connected, forwards calls to the native
 * measure-points proxy, and maps parameter types through TotalStationMeasurement's table. It then
 * picks one of three parameter adapters according to the requested type. Each parameter adapter
 * keeps the native parameter it was built around. Measure passes those native objects back in a
 * vector, so only parameters created through this adapter can be measured. Event subscriptions are
 * handed to ListenerBridgeContainer together with the proxy's add and remove methods, and
 * DataListener turns native data updates into queued managed events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    // The measurement parameters and the point measurement feature over their native proxies, which this part's
    // measurement and sensor name and lack; written as the part's other adapters are: a setter writes the managed value,
    // then the native one, and UpdateFromProxy reads the native value back.

    internal class DistancePrecisionAdapter : MeasurementParameterDistancePrecision, IProxyObjectHolder<IMeasurementParameterProxy>
    {
        /// <summary>
        /// The base constructor runs before this body, so the current value and both limits are
        /// read from the native parameter before ProxyObject is assigned. Each Get call fetches the
        /// distance precision view anew.
        /// </summary>
        public DistancePrecisionAdapter(IMeasurementParameterProxy proxyObject)
            : base(Get(proxyObject).getStandardDeviation(), Get(proxyObject).getStandardDeviationMinLimit(), Get(proxyObject).getStandardDeviationMaxLimit())
        {
            ProxyObject = proxyObject;
        }

        public override double StandardDeviation
        {
            get => base.StandardDeviation;
            set
            {
                // The managed value is written first. If the base setter throws, the native call
                // on the next line never happens.
                base.StandardDeviation = value;
                Get(ProxyObject).setStandardDeviation(value);
            }
        }

        public IMeasurementParameterProxy ProxyObject { get; }

        public void UpdateFromProxy()
        {
            // Writing base.StandardDeviation bypasses this class's override. Reading back
            // therefore doesn't push the same value to the native side again.
            base.StandardDeviation = Get(ProxyObject).getStandardDeviation();
        }

        /// <summary>
        /// The view is not cached: every call asks the generic parameter proxy for it again.
        /// </summary>
        private static IMeasurementParameterDistancePrecisionProxy Get(IMeasurementParameterProxy proxyObject)
            => IMeasurementParameterProxy.getMeasurementParameterDistancePrecision(proxyObject);
    }

    internal class SpeedAdapter : MeasurementParameterSpeed, IProxyObjectHolder<IMeasurementParameterProxy>
    {
        public SpeedAdapter(IMeasurementParameterProxy proxyObject)
        {
            ProxyObject = proxyObject;
            // This must follow the assignment above, because UpdateFromProxy reads ProxyObject,
            // which would still be null before it.
            UpdateFromProxy();
        }

        public override MeasurementMode Mode
        {
            get => base.Mode;
            set
            {
                base.Mode = value;
                Get(ProxyObject).setMode(MeasurementModeMap.Map.MapKeyToValue(value));
            }
        }

        public IMeasurementParameterProxy ProxyObject { get; }

        public void UpdateFromProxy()
        {
            // Converts the native mode back to the managed one through the same table the setter
            // uses, in the opposite direction.
            base.Mode = MeasurementModeMap.Map.MapValueToKey(Get(ProxyObject).getMode());
        }

        private static IMeasurementParameterModeProxy Get(IMeasurementParameterProxy proxyObject)
            => IMeasurementParameterProxy.getMeasurementParameterMode(proxyObject);

        /// <summary>The fast tracking mode measures coarsely, the normal one finely.</summary>
        private class MeasurementModeMap : MappingTable<MeasurementModeMap, MeasurementMode, MeasurementModeProxy>
        {
            protected override void Fill()
            {
                // Only these two pairs exist. For example, setting Mode to Tracking_High_Speed
                // sends MM_Coarse, and a native MM_Fine reads back as Tracking.
                Add(MeasurementMode.Tracking, MeasurementModeProxy.MM_Fine);
                Add(MeasurementMode.Tracking_High_Speed, MeasurementModeProxy.MM_Coarse);
            }
        }
    }

    internal class EdmTimeoutAdapter : MeasurementParameterEdmTimeout, IProxyObjectHolder<IMeasurementParameterProxy>
    {
        /// <summary>
        /// As with the precision adapter, the value and limits are read before ProxyObject is set.
        /// </summary>
        public EdmTimeoutAdapter(IMeasurementParameterProxy proxyObject)
            : base(Get(proxyObject).getEdmTimeout(), Get(proxyObject).getEdmTimeoutMinLimit(), Get(proxyObject).getEdmTimeoutMaxLimit())
        {
            ProxyObject = proxyObject;
        }

        public override int EdmTimeout
        {
            get => base.EdmTimeout;
            set
            {
                base.EdmTimeout = value;
                Get(ProxyObject).setEdmTimeout(value);
            }
        }

        public IMeasurementParameterProxy ProxyObject { get; }

        public void UpdateFromProxy()
        {
            base.EdmTimeout = Get(ProxyObject).getEdmTimeout();
        }

        private static IMeasurementParameterEdmTimeoutProxy Get(IMeasurementParameterProxy proxyObject)
            => IMeasurementParameterProxy.getMeasurementParameterEdmTimeout(proxyObject);
    }

    /// <summary>The values of the instrument's ppm correction, read from the instrument each time.</summary>
    internal class PpmCorrectionAdapter : SsiPpmCorrectionParameterBase
    {
        private readonly ISsiPpmCorrectionParameterProxy ppmCorrectionProxy;

        public PpmCorrectionAdapter(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            if (proxySensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
                throw new NotConnectedException();
            // The connection is checked only here. The two property reads below go to the native
            // proxy each time, with no further check.
            ppmCorrectionProxy = ISsiPpmCorrectionParameterProxy.getSsiPpmCorrectionParameter(interfaceProxy);
        }

        public override double CarrierWaveLength => ppmCorrectionProxy.getCarrierWaveLength();

        public override double RefractiveIndex => ppmCorrectionProxy.getRefractiveIndex();
    }

    /// <summary>Measures points with the instrument; each result comes through Data.</summary>
    internal class MeasurePointsAdapter : SsiMeasurePointsBase
    {
        private readonly TotalStationSensor sensor;
        private readonly ISsiMeasurePointsProxy measurePointsProxy;
        private readonly ListenerBridgeContainer<MeasurementStateChangedEventArgs, TotalStationMeasurement.MeasurementStateListener> stateListeners;
        private readonly ListenerBridgeContainer<MeasureDataEventArgs, DataListener> dataListeners;

        public MeasurePointsAdapter(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            sensor = proxySensor;
            if (sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
                throw new NotConnectedException();
            // The native proxy is fetched once. The two listener containers get the proxy's add
            // and remove methods, so subscribing to an event registers a native listener through
            // them.
            measurePointsProxy = ISsiMeasurePointsProxy.getSsiMeasurePoints(interfaceProxy);
            stateListeners = new ListenerBridgeContainer<MeasurementStateChangedEventArgs, TotalStationMeasurement.MeasurementStateListener>(proxySensor, measurePointsProxy.addMeasurementStateChangedListener, measurePointsProxy.removeMeasurementStateChangedListener);
            dataListeners = new ListenerBridgeContainer<MeasureDataEventArgs, DataListener>(proxySensor, measurePointsProxy.addDataListener, measurePointsProxy.removeDataListener);
        }

        public override event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged
        {
            add => stateListeners.Add(value);
            remove => stateListeners.Remove(value);
        }

        public override event EventHandler<MeasureDataEventArgs> Data
        {
            add => dataListeners.Add(value);
            remove => dataListeners.Remove(value);
        }

        public override IEnumerable<MeasurementParameterType> ListSupportedMeasurementParameterTypes()
        {
            CheckConnected();
            // ToList forces every native type to be mapped now, while the connection has just been
            // checked. A deferred Select would run only when enumerated, possibly after a
            // disconnect.
            return measurePointsProxy.listSupportedMeasurementParameterTypes()
                .Select(proxy => TotalStationMeasurement.MeasurementParameterTypeMap.Map.MapValueToKey(proxy)).ToList();
        }

        public override IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType measurementParameterType)
        {
            CheckConnected();
            // The native parameter is created from the mapped type first, and then an adapter is
            // chosen: DistancePrecisionMeasurementParameter gives DistancePrecisionAdapter,
            // DeviceActualMode gives SpeedAdapter, and EdmTimeout gives EdmTimeoutAdapter. Any
            // other type throws ArgumentOutOfRangeException.
            IMeasurementParameterProxy proxy = measurePointsProxy.createMeasurementParameter(TotalStationMeasurement.MeasurementParameterTypeMap.Map.MapKeyToValue(measurementParameterType));
            if (measurementParameterType == MeasurementParameterType.DistancePrecisionMeasurementParameter)
                return new DistancePrecisionAdapter(proxy);
            if (measurementParameterType == MeasurementParameterType.DeviceActualMode)
                return new SpeedAdapter(proxy);
            if (measurementParameterType == MeasurementParameterType.EdmTimeout)
                return new EdmTimeoutAdapter(proxy);
            throw new ArgumentOutOfRangeException(nameof(measurementParameterType));
        }

        public override void Measure(IEnumerable<IMeasurementParameter> parameters)
        {
            CheckConnected();
            var vector = new MeasurementParameterVector();
            // A null list is treated as empty, so the native measure then runs with an empty
            // vector.
            foreach (IMeasurementParameter parameter in parameters ?? Enumerable.Empty<IMeasurementParameter>())
            {
                // The whole vector is built before measure is called. A parameter that doesn't
                // hold a native proxy therefore throws before any native call is made.
                if (!(parameter is IProxyObjectHolder<IMeasurementParameterProxy> holder))
                    throw new ArgumentException("Unknown Measurement parameter subclass", nameof(parameters));
                vector.Add(holder.ProxyObject);
            }
            measurePointsProxy.measure(vector);
        }

        public override void CancelMeasure()
        {
            CheckConnected();
            measurePointsProxy.cancelMeasure();
        }

        private void CheckConnected()
        {
            // Shared by every public operation, so each one fails with NotConnectedException as
            // soon as the sensor leaves the Connected state.
            if (sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
                throw new NotConnectedException();
        }

        private class DataListener : IDataListenerProxy, IListenerBridge<MeasureDataEventArgs>
        {
            public IEventInvokeQueue<MeasureDataEventArgs> EventInvokeQueue { get; set; }

            public EventHandler<MeasureDataEventArgs> EventHandler { get; set; }

            public override void onDataUpdate(DataUpdateProxy dataUpdate)
            {
                // The queue is read once into a local, so a concurrent reset to null between the
                // check and the Enqueue can't cause a null dereference. Updates that arrive while
                // no queue is set are dropped.
                var queue = EventInvokeQueue;
                if (queue == null)
                    return;
                queue.Enqueue(new MeasureDataEventArgs(TotalStationMeasurement.ToObservationContainer(dataUpdate.getObservationContainer())));
            }
        }
    }
}
