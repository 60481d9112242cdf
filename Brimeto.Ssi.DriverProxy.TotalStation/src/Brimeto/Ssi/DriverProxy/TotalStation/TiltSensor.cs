/*
 * Presents a total station's tilt sensor through the common tilt interface by delegating to a
 * native tilt proxy fetched at construction. Every public operation first requires the owning
 * sensor to be connected. Queries convert native tilt and state values into interface types
 * through the nested TiltStateMap. Event subscriptions go through two listener bridge containers
 * built from the native add and remove listener methods. The nested listener classes receive
 * native callbacks and put the converted event args on their event invoke queue instead of raising
 * handlers directly. Streaming start and stop also update StreamingState around the native call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Tilt;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Tilt;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Tilt sensor of a total station, backed by the native tilt proxy.
    /// </summary>
    internal class TiltSensor : SsiTiltBase
    {
        private readonly TotalStationSensor mSensor;
        private readonly ISsiTiltProxy mTiltProxy;
        private readonly ListenerBridgeContainer<TiltChangedEventArgs, TiltChangedListener> mTiltChangedListeners;
        private readonly ListenerBridgeContainer<TiltStateChangedEventArgs, TiltStateChangedListener> mTiltStateChangedListeners;

        public TiltSensor(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            mSensor = proxySensor;
            if (mSensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            mTiltProxy = ISsiTiltProxy.getSsiTilt(interfaceProxy);
            // Each container gets the sensor plus the native proxy's add and remove listener
            // methods as delegates, so registering native listeners is left to the container.
            mTiltChangedListeners = new ListenerBridgeContainer<TiltChangedEventArgs, TiltChangedListener>(
                mSensor, mTiltProxy.addTiltChangedListener, mTiltProxy.removeTiltChangedListener);
            mTiltStateChangedListeners = new ListenerBridgeContainer<TiltStateChangedEventArgs, TiltStateChangedListener>(
                mSensor, mTiltProxy.addTiltStateChangedListener, mTiltProxy.removeTiltStateChangedListener);
        }

        public override event EventHandler<TiltChangedEventArgs> TiltChanged
        {
            add { mTiltChangedListeners.Add(value); }
            remove { mTiltChangedListeners.Remove(value); }
        }

        public override event EventHandler<TiltStateChangedEventArgs> TiltStateChanged
        {
            add { mTiltStateChangedListeners.Add(value); }
            remove { mTiltStateChangedListeners.Remove(value); }
        }

        public override IEnumerable<TiltState> ListSupportedTiltStates()
        {
            if (mSensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            // Select defers the mapping until the caller enumerates the result, so mapping happens
            // then, while the connection check above runs at call time.
            TiltStateVector supportedStates = mTiltProxy.listSupportedTiltStates();
            return supportedStates.Select(state => MappingTable<TiltStateMap, TiltState, TiltStateProxy>.Map.MapValueToKey(state));
        }

        public override LevelTilt GetTilt()
        {
            if (mSensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            // The native tilt is read once, and its state, trunnion and sighting values go into a
            // new LevelTilt, with the state translated back to the interface enum.
            LevelTiltProxy tilt = mTiltProxy.getTilt();
            return new LevelTilt(
                MappingTable<TiltStateMap, TiltState, TiltStateProxy>.Map.MapValueToKey(tilt.getTiltState()),
                tilt.getTrunnion(),
                tilt.getSighting());
        }

        public override void StartStreamingTiltValues()
        {
            if (mSensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            try
            {
                // Starting is set before the native call. If that call throws, the state falls
                // back to Stopped and the exception is rethrown unchanged, so a failed start from
                // Stopped ends at Stopped.
                StreamingState = StreamingState.Starting;
                mTiltProxy.startStreamingTiltValues();
                StreamingState = StreamingState.Started;
            }
            catch (Exception)
            {
                StreamingState = StreamingState.Stopped;
                throw;
            }
        }

        public override void StopStreamingTiltValues()
        {
            if (mSensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            try
            {
                // This mirrors the start path: Stopping during the call, Stopped on success, and
                // Started again if the native stop throws, so a failed stop still reports
                // streaming.
                StreamingState = StreamingState.Stopping;
                mTiltProxy.stopStreamingTiltValues();
                StreamingState = StreamingState.Stopped;
            }
            catch (Exception)
            {
                StreamingState = StreamingState.Started;
                throw;
            }
        }

        /// <summary>
        /// Maps the interface tilt states to the native tilt states.
        /// </summary>
        private class TiltStateMap : MappingTable<TiltStateMap, TiltState, TiltStateProxy>
        {
            /// <summary>
            /// Each interface state is paired with its native counterpart. Every lookup here uses
            /// MapValueToKey, translating native values back to these interface keys.
            /// </summary>
            protected override void Fill()
            {
                Add(TiltState.Ok, TiltStateProxy.TS_Ok);
                Add(TiltState.OutOfRange, TiltStateProxy.TS_OutOfRange);
                Add(TiltState.Unknown, TiltStateProxy.TS_Unknown);
                Add(TiltState.NeedsCheck, TiltStateProxy.TS_NeedsCheck);
                Add(TiltState.NeedsCalibration, TiltStateProxy.TS_NeedsCalibration);
            }
        }

        /// <summary>
        /// Forwards native tilt changes to the event queue.
        /// </summary>
        private class TiltChangedListener : ITiltChangedListenerProxy, IListenerBridge<TiltChangedEventArgs>
        {
            public SensorBase Sensor { get; set; }

            public IEventInvokeQueue<TiltChangedEventArgs> EventInvokeQueue { get; set; }

            public EventHandler<TiltChangedEventArgs> EventHandler { get; set; }

            public override void tiltChanged(TiltChangedEventProxy tiltChangedEvent)
            {
                LevelTiltProxy tilt = tiltChangedEvent.getTilt();
                // The queue is read once into a local so the null check and Enqueue use the same
                // instance even if the property changes in between. With no queue set, the native
                // event is dropped.
                IEventInvokeQueue<TiltChangedEventArgs> queue = EventInvokeQueue;
                if (queue == null)
                {
                    return;
                }
                queue.Enqueue(new TiltChangedEventArgs(new LevelTilt(
                    MappingTable<TiltStateMap, TiltState, TiltStateProxy>.Map.MapValueToKey(tilt.getTiltState()),
                    tilt.getTrunnion(),
                    tilt.getSighting())));
            }
        }

        /// <summary>
        /// Forwards native tilt state changes to the event queue.
        /// </summary>
        private class TiltStateChangedListener : ITiltStateChangedListenerProxy, IListenerBridge<TiltStateChangedEventArgs>
        {
            public IEventInvokeQueue<TiltStateChangedEventArgs> EventInvokeQueue { get; set; }

            public EventHandler<TiltStateChangedEventArgs> EventHandler { get; set; }

            public override void tiltStateChanged(TiltStateChangedEventProxy tiltStateChangedEvent)
            {
                // This follows the same pattern as the tilt listener: events arriving while no
                // queue is assigned are discarded, and otherwise only the mapped state is
                // enqueued.
                IEventInvokeQueue<TiltStateChangedEventArgs> queue = EventInvokeQueue;
                if (queue == null)
                {
                    return;
                }
                queue.Enqueue(new TiltStateChangedEventArgs(
                    MappingTable<TiltStateMap, TiltState, TiltStateProxy>.Map.MapValueToKey(tiltStateChangedEvent.getTiltState())));
            }
        }
    }
}
