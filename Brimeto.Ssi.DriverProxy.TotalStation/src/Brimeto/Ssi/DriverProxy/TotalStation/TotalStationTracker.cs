/*
 * Exposes a total station's native tracking proxy as an SsiTrackingBase. The constructor gets the
 * tracking proxy from the interface proxy and wires two listener containers to the proxy's add and
 * remove listener calls: one for tracking state changes and one for tracked observations. The .NET
 * events only add or remove handlers on those containers. Tracking modes and states are translated
 * in both directions through two nested mapping tables. Nested listener classes receive native
 * callbacks, convert the payload and enqueue event arguments on the event queue set on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class TotalStationTracker : SsiTrackingBase
	{
		/// <summary>
		/// Its ConnectionState is checked at construction and before each tracking operation.
		/// </summary>
		private readonly TotalStationSensor sensor;

		private readonly ISsiTrackingProxy trackingProxy;

		private readonly ListenerBridgeContainer<TrackingStateChangedEventArgs, TotalStationTracker.TrackingStateListener> stateChangedListeners;

		private readonly ListenerBridgeContainer<TrackingObservationsEventArgs, TotalStationTracker.TrackingObservationsListener> observationsListeners;

		public TotalStationTracker(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
		{
			this.sensor = proxySensor;
			// A tracker can only be created on a connected sensor; otherwise construction fails
			// with NotConnectedException before any proxy is obtained.
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			this.trackingProxy = ISsiTrackingProxy.getSsiTracking(interfaceProxy);
			this.stateChangedListeners = new ListenerBridgeContainer<TrackingStateChangedEventArgs, TotalStationTracker.TrackingStateListener>(this.sensor, new Action<TotalStationTracker.TrackingStateListener>(this.trackingProxy.addTrackingStateChangedListener), new Action<TotalStationTracker.TrackingStateListener>(this.trackingProxy.removeTrackingStateChangedListener));
			this.observationsListeners = new ListenerBridgeContainer<TrackingObservationsEventArgs, TotalStationTracker.TrackingObservationsListener>(this.sensor, new Action<TotalStationTracker.TrackingObservationsListener>(this.trackingProxy.addTrackingObservationsListener), new Action<TotalStationTracker.TrackingObservationsListener>(this.trackingProxy.removeTrackingObservationsListener));
		}

		public sealed override event EventHandler<TrackingObservationsEventArgs> NewTrackingObservations
		{
			add
			{
				this.observationsListeners.Add(value);
			}
			remove
			{
				this.observationsListeners.Remove(value);
			}
		}

		public sealed override event EventHandler<TrackingStateChangedEventArgs> TrackingStateChanged
		{
			add
			{
				this.stateChangedListeners.Add(value);
			}
			remove
			{
				this.stateChangedListeners.Remove(value);
			}
		}

		public sealed override TrackingState TrackingState
		{
			get
			{
				// Unlike the operations below, this has no connection check; the proxy state is
				// mapped back to the managed enum.
				return MappingTable<TotalStationTracker.TrackingStateMap, TrackingState, TrackingStateProxy>.Map.MapValueToKey(this.trackingProxy.getTrackingState());
			}
		}

		public sealed override IEnumerable<TrackingMode> ListSupportedTrackingModes()
		{
			// The connection check runs at once because this method is not an iterator, but Select
			// is lazy, so each mode is mapped only when the caller enumerates the result.
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			TrackingModeVector trackingModeVector = this.trackingProxy.listSupportedTrackingModes();
			return trackingModeVector.Select(proxy => MappingTable<TotalStationTracker.TrackingModeMap, TrackingMode, TrackingModeProxy>.Map.MapValueToKey(proxy));
		}

		public sealed override bool IsTargetSupported(ITarget target)
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			// Only targets that carry a native ITargetProxy can be passed on; any other ITarget
			// implementation is rejected with ArgumentException.
			IProxyObjectHolder<ITargetProxy> proxyObjectHolder = target as IProxyObjectHolder<ITargetProxy>;
			if (proxyObjectHolder == null)
			{
				throw new ArgumentException("Unknown Target subclass", "target");
			}
			return this.trackingProxy.isTargetSupported(proxyObjectHolder.ProxyObject);
		}

		public sealed override bool IsTargetSupported(ITarget target, TrackingMode speed)
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			IProxyObjectHolder<ITargetProxy> proxyObjectHolder = target as IProxyObjectHolder<ITargetProxy>;
			if (proxyObjectHolder == null)
			{
				throw new ArgumentException("Unknown Target subclass", "target");
			}
			// The managed mode is mapped to its proxy value; for example, TrackingMode.TenHz
			// becomes TM_TenHz.
			return this.trackingProxy.isTargetSupported(proxyObjectHolder.ProxyObject, MappingTable<TotalStationTracker.TrackingModeMap, TrackingMode, TrackingModeProxy>.Map.MapKeyToValue(speed));
		}

		public sealed override void StartTracking()
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			this.trackingProxy.startTracking();
		}

		public sealed override void StartTracking(TrackingMode speed)
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			this.trackingProxy.startTracking(MappingTable<TotalStationTracker.TrackingModeMap, TrackingMode, TrackingModeProxy>.Map.MapKeyToValue(speed));
		}

		public sealed override void StopTracking()
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			this.trackingProxy.stopTracking();
		}

		/// <summary>
		/// Pairs each managed TrackingMode with its proxy value. Fill supplies the three pairs that
		/// MapKeyToValue and MapValueToKey look up through the static Map member.
		/// </summary>
		private class TrackingModeMap : MappingTable<TotalStationTracker.TrackingModeMap, TrackingMode, TrackingModeProxy>
		{
			protected override void Fill()
			{
				base.Add(TrackingMode.Normal, TrackingModeProxy.TM_Normal);
				base.Add(TrackingMode.TenHz, TrackingModeProxy.TM_TenHz);
				base.Add(TrackingMode.TwentyHz, TrackingModeProxy.TM_TwentyHz);
			}

			public TrackingModeMap()
			{
			}
		}

		/// <summary>
		/// Pairs the four managed tracking states with their proxy values. It is used both by the
		/// TrackingState property and by state-change callbacks.
		/// </summary>
		private class TrackingStateMap : MappingTable<TotalStationTracker.TrackingStateMap, TrackingState, TrackingStateProxy>
		{
			protected override void Fill()
			{
				base.Add(TrackingState.NotTracking, TrackingStateProxy.OTS_NotTracking);
				base.Add(TrackingState.Starting, TrackingStateProxy.OTS_Starting);
				base.Add(TrackingState.Stopping, TrackingStateProxy.OTS_Stopping);
				base.Add(TrackingState.Tracking, TrackingStateProxy.OTS_Tracking);
			}

			public TrackingStateMap()
			{
			}
		}

		/// <summary>
		/// Holds the EventInvokeQueue and EventHandler of the IListenerBridge contract and turns
		/// each native state change into queued event arguments.
		/// </summary>
		private class TrackingStateListener : ITrackingStateChangedListenerProxy, IListenerBridge<TrackingStateChangedEventArgs>
		{
			public IEventInvokeQueue<TrackingStateChangedEventArgs> EventInvokeQueue
			{
				get
				{
					return this.eventInvokeQueue;
				}
				set
				{
					this.eventInvokeQueue = value;
				}
			}

			public EventHandler<TrackingStateChangedEventArgs> EventHandler
			{
				get
				{
					return this.eventHandler;
				}
				set
				{
					this.eventHandler = value;
				}
			}

			public sealed override void trackingStateChanged(TrackingStateChangedEventProxy arg0)
			{
				// The queue is read once into a local; while no queue is set, callbacks are
				// dropped rather than raised.
				IEventInvokeQueue<TrackingStateChangedEventArgs> eventInvokeQueue = this.EventInvokeQueue;
				if (eventInvokeQueue == null)
				{
					return;
				}
				eventInvokeQueue.Enqueue(new TrackingStateChangedEventArgs(MappingTable<TotalStationTracker.TrackingStateMap, TrackingState, TrackingStateProxy>.Map.MapValueToKey(arg0.getTrackingState())));
			}

			private IEventInvokeQueue<TrackingStateChangedEventArgs> eventInvokeQueue;

			private EventHandler<TrackingStateChangedEventArgs> eventHandler;
		}

		/// <summary>
		/// Native observation callback that enqueues event arguments when a queue is set. The
		/// exception is null on success, and an InvalidTrackingObservationsException when the
		/// observations could not be read normally.
		/// </summary>
		private class TrackingObservationsListener : ITrackingObservationsListenerProxy, IListenerBridge<TrackingObservationsEventArgs>
		{
			public IEventInvokeQueue<TrackingObservationsEventArgs> EventInvokeQueue
			{
				get
				{
					return this.eventInvokeQueue;
				}
				set
				{
					this.eventInvokeQueue = value;
				}
			}

			public EventHandler<TrackingObservationsEventArgs> EventHandler
			{
				get
				{
					return this.eventHandler;
				}
				set
				{
					this.eventHandler = value;
				}
			}

			public sealed override void observationTracked(TrackingObservationsEventProxy arg0)
			{
				IObservationContainer observationContainer = null;
				bool succeeded = true;
				// Any exception while reading or converting the observation container selects the
				// error path below instead of propagating to the native caller.
				try
				{
					observationContainer = TotalStationMeasurement.ToObservationContainer(arg0.getObservationContainer());
				}
				catch (Exception)
				{
					succeeded = false;
				}
				if (succeeded)
				{
					IEventInvokeQueue<TrackingObservationsEventArgs> eventInvokeQueue2 = this.EventInvokeQueue;
					if (eventInvokeQueue2 == null)
					{
						return;
					}
					eventInvokeQueue2.Enqueue(new TrackingObservationsEventArgs(observationContainer, null));
					return;
				}
				// Error path: the container is read through the no-throw getter. The proxy's
				// exception supplies four flags (tilt out of range, wrong target distance, target
				// lost during measurement, multiple reflective objects), which are copied into the
				// managed exception.
				observationContainer = TotalStationMeasurement.ToObservationContainer(arg0.getObservationContainerNoThrow());
				InvalidTrackingObservationsExceptionProxy trackingExceptionProxy = arg0.getException();
				InvalidTrackingObservationsException exception = new InvalidTrackingObservationsException(observationContainer, trackingExceptionProxy.isTiltOutOfRange(), trackingExceptionProxy.isWrongTargetDistance(), trackingExceptionProxy.isTargetLostOnMeasurement(), trackingExceptionProxy.multipleReflectiveObjectsDetected());
				IEventInvokeQueue<TrackingObservationsEventArgs> eventInvokeQueue = this.EventInvokeQueue;
				if (eventInvokeQueue == null)
				{
					return;
				}
				// Subscribers receive the observations read on the error path together with the
				// exception describing why the normal read failed.
				eventInvokeQueue.Enqueue(new TrackingObservationsEventArgs(observationContainer, exception));
			}

			private IEventInvokeQueue<TrackingObservationsEventArgs> eventInvokeQueue;

			private EventHandler<TrackingObservationsEventArgs> eventHandler;
		}
	}
}
