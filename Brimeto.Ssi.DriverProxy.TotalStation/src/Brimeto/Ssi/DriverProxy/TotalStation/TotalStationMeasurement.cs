/*
 * Adapts a proxy measurement interface to the SsiMeasurementBase API. Each public method first
 * requires the sensor to be in ccRunning, converts public enums to proxy enums through the nested
 * MappingTable classes, calls the proxy, and converts the results back. Measure turns the settings
 * into a proxy settings object and turns the returned proxy container into an ObservationContainer
 * through ToObservationContainer and ToObservation, which switch on the observation type tag.
 * State-change notifications from the proxy reach .NET subscribers through
 * MeasurementStateListener, which enqueues mapped events, and a ListenerBridgeContainer built in
 * the constructor manages the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{

   
    internal class TotalStationMeasurement : SsiMeasurementBase
    {
        /// <summary>
        /// Typed as TotalStationSensor rather than ProxySensor; its ConnectionState gates every
        /// public operation, including construction.
        /// </summary>
        private readonly TotalStationSensor sensor;
        private readonly ISsiMeasurementProxy measurementProxy;
        /// <summary>
        /// Not readonly: Measure replaces it on every call, so it holds the settings of the most
        /// recent measurement.
        /// </summary>
        private MeasurementSettingsProxy settingsProxy;
        /// <summary>
        /// Bridges .NET event handlers to proxy listeners, using the add and remove listener
        /// methods of measurementProxy passed in at construction.
        /// </summary>
        private readonly ListenerBridgeContainer<MeasurementStateChangedEventArgs, MeasurementStateListener> listenerContainer;
       
        public TotalStationMeasurement(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            

            this.sensor = proxySensor;

            // Unlike the laser plummet wrapper, construction itself fails when the sensor is not
            // running, so no instance exists without a proxy measurement object.
            if (((this.sensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning) == false)
            {
                

                throw new NotConnectedException();
            }
            
            this.measurementProxy = ISsiMeasurementProxy.getSsiMeasurement(interfaceProxy);
            // Needs measurementProxy already assigned, because the add and remove delegates are
            // bound to that object; swapping these two lines would fail on a null reference.
            this.listenerContainer = new ListenerBridgeContainer<MeasurementStateChangedEventArgs, MeasurementStateListener>(proxySensor, this.measurementProxy.addMeasurementStateChangedListener, this.measurementProxy.removeMeasurementStateChangedListener);
        }

        /// <summary>
        /// Subscriptions go straight to the listener container and, unlike the methods below, are
        /// not checked against the connection state.
        /// </summary>
        public override event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged
        {
            add
            {
                this.listenerContainer.Add(value);
            }
            remove
            {
                this.listenerContainer.Remove(value);
            }
        }

        public override IEnumerable<MeasurementType> ListSupportedMeasurementTypes()
        {
            if (!((this.sensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning))
            {
                throw new NotConnectedException();
            }
            
            // The connection check runs immediately, but the Select below is lazy: each proxy
            // value is mapped to a MeasurementType only when the caller enumerates the result.
            MeasurementTypeVector measurementTypeVector = this.measurementProxy.listSupportedMeasurementTypes();
            
            var result = measurementTypeVector.Select(proxy => MappingTable<MeasurementTypeMap, MeasurementType, MeasurementTypeProxy>.Map.MapValueToKey(proxy));
            
            return result;
        }

     
        public override IEnumerable<MeasurementParameterType> ListSupportedMeasurementParameterTypes(MeasurementType measurementType)
        {
            if (!((this.sensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning))
            {
                throw new NotConnectedException();
            }
            
            // The public measurement type is mapped to its proxy value before the call;
            // MeasurementTypeMap pairs only MtAngles and MtAnglesAndDistance.
            MeasurementParameterTypeVector measurementParameterTypeVector = this.measurementProxy.listSupportedMeasurementParameterTypes(MappingTable<MeasurementTypeMap, MeasurementType, MeasurementTypeProxy>.Map.MapKeyToValue(measurementType));
            
            var result = measurementParameterTypeVector.Select(proxy => MappingTable<MeasurementParameterTypeMap, MeasurementParameterType, MeasurementParameterTypeProxy>.Map.MapValueToKey(proxy));
            
            return result;
        }

        public override IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType measurementParameterType)
        {
            if (!((this.sensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning))
            {
                throw new NotConnectedException();
            }
            IMeasurementParameterProxy measurementParameterProxy = this.measurementProxy.createMeasurementParameter(MappingTable<MeasurementParameterTypeMap, MeasurementParameterType, MeasurementParameterTypeProxy>.Map.MapKeyToValue(measurementParameterType));

            // Each of the three mapped parameter types gets its own adapter around the proxy
            // parameter. Adding a type to MeasurementParameterTypeMap also needs a branch here, or
            // creation ends in ArgumentOutOfRangeException.
            if (measurementParameterType == MeasurementParameterType.DistancePrecisionMeasurementParameter)
                return new DistancePrecisionAdapter(measurementParameterProxy);
            else if (measurementParameterType == MeasurementParameterType.DeviceActualMode)
                return new SpeedAdapter(measurementParameterProxy);
            else if (measurementParameterType == MeasurementParameterType.EdmTimeout)
                return new EdmTimeoutAdapter(measurementParameterProxy);
            else
                throw new ArgumentOutOfRangeException("measurementParameterType");
        }

        public override IObservationContainer Measure(MeasurementSettings measurementSettings)
        {
            if (!((this.sensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning))
            {
                throw new NotConnectedException();
            }
            var measurementParameters = measurementSettings.MeasurementParameters;
            
            MeasurementParameterVector measurementParameterVector = new MeasurementParameterVector();
            // Every parameter must expose its proxy object through IProxyObjectHolder. One that
            // does not aborts the call with ArgumentException before the device is asked to
            // measure, so a partial parameter list is never sent. An empty parameter list gives an
            // empty vector and still measures.
            foreach (var measurementParameter in measurementParameters)
            {
                IProxyObjectHolder<IMeasurementParameterProxy> proxyObjectHolder = measurementParameter as IProxyObjectHolder<IMeasurementParameterProxy>;
                
                if (proxyObjectHolder == null)
                {
                    throw new ArgumentException("Unknown Measurement parameter subclass", "measurementSettings");
                }
                measurementParameterVector.Add(proxyObjectHolder.ProxyObject);
            }
            this.settingsProxy = new MeasurementSettingsProxy(MappingTable<MeasurementTypeMap, MeasurementType, MeasurementTypeProxy>.Map.MapKeyToValue(measurementSettings.MeasurementType), measurementParameterVector);
            
            TSObservationContainerProxy tsObservationContainerProxy = null;
           
            try
            {
                tsObservationContainerProxy = this.measurementProxy.measure(this.settingsProxy);
            }
            catch (InvalidMeasurementException ex)
            {
                // On an invalid measurement, the data gathered so far is fetched with
                // getLastMeasurementData. It is rethrown as a new InvalidMeasurementException that
                // carries both that converted data and the four flags of the caught exception, so
                // callers still see what was observed.
                throw new InvalidMeasurementException(TotalStationMeasurement.ToObservationContainer(this.measurementProxy.getLastMeasurementData()), ex.IsTiltOutOfRange, ex.IsStdDevNotReached, ex.IsWrongTargetDistance, ex.MultipleReflectiveObjectsDetected);
            }
            return TotalStationMeasurement.ToObservationContainer(tsObservationContainerProxy);

        }

        /// <summary>
        /// The observations are materialized with ToList, so the container holds already converted
        /// objects rather than a lazy query over the proxy. Any unsupported observation type makes
        /// the whole conversion throw.
        /// </summary>
        internal static IObservationContainer ToObservationContainer(TSObservationContainerProxy tsObservationContainerProxy)
        {
            return new ObservationContainer(tsObservationContainerProxy.getObservations().Select<ITSObservationProxy, IObservation>(TotalStationMeasurement.ToObservation).ToList<IObservation>());
        }

        /// <summary>
        /// Tests the type tag against each known kind in turn and reads the matching typed view of
        /// the proxy. The first match returns, and a tag that matches none falls through to
        /// ArgumentException.
        /// </summary>
        private static IObservation ToObservation(ITSObservationProxy observationProxy)
        {
            TSObservationTypeProxy observationType = observationProxy.getObservationType();
            
          
            if (TSObservationTypeProxy.OT_AngleObservation == observationType)
            {
                SphericalAnglesProxy angles = ITSObservationProxy.getAngleObservation(observationProxy).getAngles();
              

                return new AngleObservation(new SphericalAngles(angles.getHorizontalAngle(), angles.getVerticalAngle()));
            }
           
            if (TSObservationTypeProxy.OT_AngleObservationPrecision == observationType)
            {
                var anglePrecisionObservationProxy = ITSObservationProxy.getAnglePrecisionObservation(observationProxy);
                return new AnglePrecisionObservation(anglePrecisionObservationProxy.getHorizontalAnglePrecision(), anglePrecisionObservationProxy.getVerticalAnglePrecision());
            }
            

            if (TSObservationTypeProxy.OT_AngleObservationAccuracy == observationType)
            {
                var angleAccuracyObservationProxy = ITSObservationProxy.getAngleAccuracyObservation(observationProxy);
                return new AngleAccuracyObservation(angleAccuracyObservationProxy.getHorizontalAngleAccuracy(), angleAccuracyObservationProxy.getVerticalAngleAccuracy());
            }
            

            if (TSObservationTypeProxy.OT_DistanceObservationAccuracy == observationType)
                return new DistanceAccuracyObservation(ITSObservationProxy.getDistanceAccuracyObservation(observationProxy).getSlopeDistanceAccuracy());
            
            if (TSObservationTypeProxy.OT_DistanceObservation == observationType)
                return new DistanceObservation(ITSObservationProxy.getDistanceObservation(observationProxy).getSlopeDistance());
            
            if (TSObservationTypeProxy.OT_DistanceObservationPrecision == observationType)
                return new DistancePrecisionObservation(ITSObservationProxy.getDistancePrecisionObservation(observationProxy).getSlopeDistancePrecision());
            
            if (TSObservationTypeProxy.OT_TiltObservation == observationType)
            {
                var tiltObservationProxy = ITSObservationProxy.getTiltObservation(observationProxy);
                return new TiltObservation(tiltObservationProxy.getTrunnion(), tiltObservationProxy.getSighting());
            }
          
            if (TSObservationTypeProxy.OT_TimeObservation == observationType)
            {
                // getTimeUtc is treated as seconds since 1970-01-01 00:00; for example, 86400
                // gives 1970-01-02 00:00. The epoch is built without a kind, so the result has
                // DateTimeKind.Unspecified, and the tick count is passed through unchanged.
                DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
                var timeObservationProxy = ITSObservationProxy.getTimeObservation(observationProxy);
                return new TimeObservation(unixEpoch.AddSeconds(timeObservationProxy.getTimeUtc()), timeObservationProxy.getTickCount());
            }
            
            throw new ArgumentException("observationProxy is not supported for mapping");
        }

       
        public override void CancelMeasure()
        {
            if (!((this.sensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning))
            {
                throw new NotConnectedException();
            }
            // Only the connection state is tested; cancel is forwarded whether or not a
            // measurement is in progress.
            this.measurementProxy.cancelMeasure();

        }

        /// <summary>
        /// Fill registers the pairs that MapKeyToValue and MapValueToKey translate between the
        /// public and proxy enums, and Map is reached statically through the generic base.
        /// </summary>
        private class MeasurementTypeMap : MappingTable<MeasurementTypeMap, MeasurementType, MeasurementTypeProxy>
        {
            protected override void Fill()
            {
                this.Add(MeasurementType.MtAngles, MeasurementTypeProxy.MT_Angles);
                this.Add(MeasurementType.MtAnglesAndDistance, MeasurementTypeProxy.MT_AnglesAndDistance);
            }
        }

        internal class MeasurementParameterTypeMap : MappingTable<MeasurementParameterTypeMap, MeasurementParameterType, MeasurementParameterTypeProxy>
        {
            protected override void Fill()
            {
                this.Add(MeasurementParameterType.DistancePrecisionMeasurementParameter, MeasurementParameterTypeProxy.MPT_DistancePrecision);
                this.Add(MeasurementParameterType.DeviceActualMode, MeasurementParameterTypeProxy.MPT_Mode);
                this.Add(MeasurementParameterType.EdmTimeout, MeasurementParameterTypeProxy.MPT_EdmTimeout);
            }
        }

        /// <summary>
        /// Idle corresponds to MS_NotMeasuring and Cancel to MS_Cancelling, so a proxy report of
        /// cancelling reaches subscribers as Cancel.
        /// </summary>
        internal class MeasurementStateMap : MappingTable<MeasurementStateMap, MeasurementState, MeasurementStateProxy>
        {
            protected override void Fill()
            {
                Add(MeasurementState.Measuring, MeasurementStateProxy.MS_Measuring);
                Add(MeasurementState.Idle, MeasurementStateProxy.MS_NotMeasuring);
                Add(MeasurementState.Cancel, MeasurementStateProxy.MS_Cancelling);
            }
        }

        /// <summary>
        /// The listener container registers this with the proxy. It does not call EventHandler
        /// itself but hands each mapped event to EventInvokeQueue.
        /// </summary>
        internal class MeasurementStateListener : IMeasurementStateChangedListenerProxy, IListenerBridge<MeasurementStateChangedEventArgs>
        {
            public IEventInvokeQueue<MeasurementStateChangedEventArgs> EventInvokeQueue { get; set; }
            
            public EventHandler<MeasurementStateChangedEventArgs> EventHandler { get; set; }
            
            public override void measurementStateChanged(MeasurementStateChangedEventProxy arg0)
            {
                // The property is read once into a local, so the null check and the Enqueue use
                // the same instance even if EventInvokeQueue is reassigned on another thread
                // meanwhile.
                var eventInvokeQueueInstance = EventInvokeQueue;

                // With no queue attached, the notification is dropped silently rather than raising
                // an error in the proxy callback.
                if (eventInvokeQueueInstance == null)
                    return;

                eventInvokeQueueInstance.Enqueue(new MeasurementStateChangedEventArgs(MappingTable<MeasurementStateMap, MeasurementState, MeasurementStateProxy>.Map.MapValueToKey(arg0.getMeasurementState())));
            }
        }

    }
}
