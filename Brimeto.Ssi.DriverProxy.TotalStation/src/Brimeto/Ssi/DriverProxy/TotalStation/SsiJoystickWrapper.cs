/*
 * Adapts a proxy-based total station joystick and idle-angles interface to the SSI joystick and
 * idle-angles base classes. The two turn adapters wrap a proxy turn object. They copy its current
 * values into their base class when built, and they forward every later property change to the
 * proxy. JoystickSensor creates a proxy turn for the requested type and hands it out inside the
 * matching adapter. StartJoystick later unwraps that adapter through IProxyObjectHolder to pass
 * the raw proxy back to the driver. Both sensors turn proxy listener callbacks into queued SSI
 * event args via ListenerBridgeContainer, and nested MappingTable subclasses translate enums in
 * both directions.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    using Brimeto.Ssi;
    using Brimeto.Ssi.Connection;
    using Brimeto.Ssi.Interfaces;
    using Brimeto.Ssi.Interfaces.Joystick;
    using Brimeto.Ssi.Interfaces.TotalStation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.DriverCommon;
    using Brimeto.Ssi.DriverCommon.Interfaces.Joystick;
    using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
    using Brimeto.Ssi.DriverProxy.Common.Bridge;
    using Brimeto.Ssi.DriverProxy.Common.Wrapper;
    using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

    /// <summary>
    /// Preset-direction turn that keeps its own copy of preset and speed in the base class and
    /// writes each change through to the proxy's preset-direction view.
    /// </summary>
    internal class PresetTurnAdapter : JoystickTurnPresetDirection, IProxyObjectHolder<IJoystickTurnProxy>
    {
        private IJoystickTurnProxy proxyObject;

        /// <summary>
        /// The maximum speed must be read from the constructor argument, because the ProxyObject
        /// property is not assigned until the constructor body runs.
        /// </summary>
        public PresetTurnAdapter(IJoystickTurnProxy proxyObject) : base(IJoystickTurnProxy.getJoystickTurnPresetDirection(proxyObject).getMaximumSpeed())
        {
            this.ProxyObject = proxyObject;
            // Must follow the ProxyObject assignment, since UpdateFromProxy reads through
            // ProxyObject. This makes the adapter start with the proxy's current speed and preset
            // rather than base defaults.
            this.UpdateFromProxy();
        }

        /// <summary>
        /// Two-way map between SSI and proxy direction presets, one pair for each of the eight
        /// directions. MapKeyToValue is used when writing to the proxy and MapValueToKey when
        /// reading from it.
        /// </summary>
        private class PresetDirectionMap : MappingTable<PresetTurnAdapter.PresetDirectionMap, DirectionPreset, DirectionPresetProxy>
        {
            protected override void Fill()
            {
                base.Add(DirectionPreset.PRESET_DOWN, DirectionPresetProxy.DP_Down);
                base.Add(DirectionPreset.PRESET_UP_RIGHT, DirectionPresetProxy.DP_UpRight);
                base.Add(DirectionPreset.PRESET_DOWN_LEFT, DirectionPresetProxy.DP_DownLeft);
                base.Add(DirectionPreset.PRESET_RIGHT, DirectionPresetProxy.DP_Right);
                base.Add(DirectionPreset.PRESET_UP, DirectionPresetProxy.DP_Up);
                base.Add(DirectionPreset.PRESET_DOWN_RIGHT, DirectionPresetProxy.DP_DownRight);
                base.Add(DirectionPreset.PRESET_LEFT, DirectionPresetProxy.DP_Left);
                base.Add(DirectionPreset.PRESET_UP_LEFT, DirectionPresetProxy.DP_UpLeft);
            }
        }

        public override Brimeto.Ssi.Interfaces.Joystick.DirectionPreset Preset
        {
            get =>
                base.Preset;
            set
            {
                // The local value is stored first. The proxy then receives the mapped enum; for
                // example, PRESET_UP_LEFT is sent as DP_UpLeft.
                base.Preset = value;
                IJoystickTurnProxy.getJoystickTurnPresetDirection(this.ProxyObject).setDirectionPreset(MappingTable<PresetTurnAdapter.PresetDirectionMap, Brimeto.Ssi.Interfaces.Joystick.DirectionPreset, DirectionPresetProxy>.Map.MapKeyToValue(value));
            }
        }

        public override double Speed
        {
            get =>
                base.Speed;
            set
            {
                base.Speed = value;
                // The value is passed to the proxy exactly as given. Nothing here compares it with
                // the maximum speed supplied to the base constructor.
                IJoystickTurnProxy.getJoystickTurnPresetDirection(this.ProxyObject).setSpeed(value);
            }
        }

        /// <summary>
        /// Exposes the wrapped proxy turn so JoystickSensor.StartJoystick can recover it from an
        /// IJoystickTurn.
        /// </summary>
        public IJoystickTurnProxy ProxyObject
        {
            get => 
                this.proxyObject;
            private set
            {
                this.proxyObject = value;
            }
        }

        /// <summary>
        /// Assigns the base properties directly, bypassing this class's overridden setters. A
        /// refresh therefore only pulls values from the proxy and never writes them back.
        /// </summary>
        public void UpdateFromProxy()
        {
            base.Speed = IJoystickTurnProxy.getJoystickTurnPresetDirection(this.ProxyObject).getSpeed();
            base.Preset = MappingTable<PresetTurnAdapter.PresetDirectionMap, Brimeto.Ssi.Interfaces.Joystick.DirectionPreset, DirectionPresetProxy>.Map.MapValueToKey(IJoystickTurnProxy.getJoystickTurnPresetDirection(this.ProxyObject).getDirectionPreset());
        }
    }

    /// <summary>
    /// Variable-direction turn with separate horizontal and vertical speeds, following the same
    /// pattern: base copy first, then a write-through to the proxy's variable-direction view.
    /// </summary>
    internal class VariableTurnAdapter : JoystickTurnVariableDirection, IProxyObjectHolder<IJoystickTurnProxy>
    {
        private IJoystickTurnProxy proxyObject;

        /// <summary>
        /// As in PresetTurnAdapter, the maximum speed comes from the argument because the field is
        /// still unset at this point.
        /// </summary>
        public VariableTurnAdapter(IJoystickTurnProxy proxyObject) : base(IJoystickTurnProxy.getJoystickTurnVariableDirection(proxyObject).getMaximumSpeed())
        {
            this.ProxyObject = proxyObject;
            // Seeds both speeds from the proxy. This has to come after ProxyObject is set.
            this.UpdateFromProxy();
        }

        public override double HorizontalSpeed
        {
            get =>
                base.HorizontalSpeed;
            set
            {
                base.HorizontalSpeed = value;
                // The horizontal and vertical setters are independent, so changing one speed
                // leaves the other untouched on both the adapter and the proxy.
                IJoystickTurnProxy.getJoystickTurnVariableDirection(this.ProxyObject).setHorizontalSpeed(value);
            }
        }

        public override double VerticalSpeed
        {
            get =>
                base.VerticalSpeed;
            set
            {
                base.VerticalSpeed = value;
                IJoystickTurnProxy.getJoystickTurnVariableDirection(this.ProxyObject).setVerticalSpeed(value);
            }
        }

        public IJoystickTurnProxy ProxyObject
        {
            get => 
                this.proxyObject;
            private set
            {
                this.proxyObject = value;
            }
        }

        /// <summary>
        /// Writes to the base properties so that refreshing does not trigger the overridden setters
        /// and resend the values to the proxy.
        /// </summary>
        public void UpdateFromProxy()
        {
            base.HorizontalSpeed = IJoystickTurnProxy.getJoystickTurnVariableDirection(this.ProxyObject).getHorizontalSpeed();
            base.VerticalSpeed = IJoystickTurnProxy.getJoystickTurnVariableDirection(this.ProxyObject).getVerticalSpeed();
        }
    }

    /// <summary>
    /// Joystick facade over the proxy joystick. It builds turns, starts and stops joystick
    /// movement, and reports the turning state.
    /// </summary>
    internal class JoystickSensor : SsiJoystickBase
    {
        private readonly TotalStationSensor sensor;
        private readonly ISsiJoystickProxy joystickProxy;
        /// <summary>
        /// Holds the proxy of the turn passed to StartJoystick, and is cleared again by
        /// StopJoystick.
        /// </summary>
        private IJoystickTurnProxy currentTurn;
        private readonly ListenerBridgeContainer<TurningStateChangedEventArgs, JoystickSensor.TurningStateListener> turningStateListeners;

        public JoystickSensor(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            this.sensor = proxySensor;
            // Construction fails with NotConnectedException unless the sensor is connected, before
            // any proxy lookup takes place.
            if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }
            this.joystickProxy = ISsiJoystickProxy.getSsiJoystick(interfaceProxy);
            // The container receives the proxy's add and remove listener methods as delegates.
            // With them it can attach and detach TurningStateListener bridges as handlers join or
            // leave the TurningStateChanged event.
            this.turningStateListeners = new ListenerBridgeContainer<TurningStateChangedEventArgs, JoystickSensor.TurningStateListener>(this.sensor, new Action<JoystickSensor.TurningStateListener>(this.joystickProxy.addTurningStateChangedListener), new Action<JoystickSensor.TurningStateListener>(this.joystickProxy.removeTurningStateChangedListener));
        }

        /// <summary>
        /// Two-way map between the two SSI turn types and their proxy counterparts. CreateTurn uses
        /// it in the key-to-value direction and ListSupportedTurnTypes in the value-to-key
        /// direction.
        /// </summary>
        private class TurnTypeMap : MappingTable<JoystickSensor.TurnTypeMap, JoystickTurnType, JoystickTurnTypeProxy>
        {
            protected override void Fill()
            {
                base.Add(JoystickTurnType.VARIABLE_DIRECTION, JoystickTurnTypeProxy.JTT_VariableDirection);
                base.Add(JoystickTurnType.PRESET_DIRECTION, JoystickTurnTypeProxy.JTT_PresetDirection);
            }
        }

        /// <summary>
        /// Maps all four proxy turning states to SSI values. Both the TurningState property and the
        /// listener callback use it.
        /// </summary>
        private class TurningStateMap : MappingTable<JoystickSensor.TurningStateMap, TurningState, TurningStateProxy>
        {
            protected override void Fill()
            {
                base.Add(TurningState.STATE_STARTING, TurningStateProxy.TS_Starting);
                base.Add(TurningState.STATE_TURNING, TurningStateProxy.TS_Turning);
                base.Add(TurningState.STATE_STOPPING, TurningStateProxy.TS_Stopping);
                base.Add(TurningState.STATE_NOT_TURNING, TurningStateProxy.TS_NotTurning);
            }
        }

        /// <summary>
        /// Proxy callback object. It converts each proxy turning-state event to
        /// TurningStateChangedEventArgs and enqueues it instead of calling the handler directly.
        /// </summary>
        private class TurningStateListener : ITurningStateChangedListenerProxy, IListenerBridge<TurningStateChangedEventArgs>
        {
            private IEventInvokeQueue<TurningStateChangedEventArgs> eventInvokeQueue;
            private EventHandler<TurningStateChangedEventArgs> eventHandler;

            public IEventInvokeQueue<TurningStateChangedEventArgs> EventInvokeQueue
            {
                get =>
                    this.eventInvokeQueue;
                set
                {
                    this.eventInvokeQueue = value;
                }
            }

            public EventHandler<TurningStateChangedEventArgs> EventHandler
            {
                get =>
                    this.eventHandler;
                set
                {
                    this.eventHandler = value;
                }
            }

            public override void onTurningStateChanged(TurningStateChangedEventProxy turningStateChangedEvent)
            {
                IEventInvokeQueue<TurningStateChangedEventArgs> eventInvokeQueue = this.EventInvokeQueue;
                // With no queue assigned the notification is dropped without raising anything.
                if (eventInvokeQueue == null)
                {
                    return;
                }
                eventInvokeQueue.Enqueue(new TurningStateChangedEventArgs(MappingTable<JoystickSensor.TurningStateMap, TurningState, TurningStateProxy>.Map.MapValueToKey(turningStateChangedEvent.getTurningState())));
            }
        }

        /// <summary>
        /// Holds the conversion used by ListSupportedTurnTypes, along with a static delegate cache
        /// for it.
        /// </summary>
        [Serializable]
        private sealed class TurnTypeConverter
        {
            public static readonly JoystickSensor.TurnTypeConverter Instance = new JoystickSensor.TurnTypeConverter();
            /// <summary>
            /// Stays null until the first ListSupportedTurnTypes call stores a delegate bound to
            /// Instance.ToTurnType.
            /// </summary>
            public static Func<JoystickTurnTypeProxy, JoystickTurnType> turnTypeSelector;

            public TurnTypeConverter()
            {
            }

            internal JoystickTurnType ToTurnType(JoystickTurnTypeProxy supportedTurnType) => 
                MappingTable<JoystickSensor.TurnTypeMap, JoystickTurnType, JoystickTurnTypeProxy>.Map.MapValueToKey(supportedTurnType);
        }

        public override event EventHandler<TurningStateChangedEventArgs> TurningStateChanged
        {
            add
            {
                // Adding and removing handlers is delegated to the container, which manages the
                // listener registration with the proxy.
                this.turningStateListeners.Add(value);
            }
            remove
            {
                this.turningStateListeners.Remove(value);
            }
        }

        public override Brimeto.Ssi.Interfaces.Joystick.TurningState TurningState
        {
            get
            {
                // Read live from the proxy on every access. Unlike the methods below, there is no
                // connection check here.
                TurningStateProxy turningState = this.joystickProxy.getTurningState();
                return MappingTable<JoystickSensor.TurningStateMap, Brimeto.Ssi.Interfaces.Joystick.TurningState, TurningStateProxy>.Map.MapValueToKey(turningState);
            }
        }

        public override IEnumerable<JoystickTurnType> ListSupportedTurnTypes()
        {
            if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }
            JoystickTurnTypeVector vector = this.joystickProxy.listSupportedTurnTypes();
            Func<JoystickTurnTypeProxy, JoystickTurnType> selector = JoystickSensor.TurnTypeConverter.turnTypeSelector;
            // The delegate is created on the first call and reused on later calls, so repeated
            // listings do not allocate a new delegate.
            if (JoystickSensor.TurnTypeConverter.turnTypeSelector == null)
            {
                selector = JoystickSensor.TurnTypeConverter.turnTypeSelector = new Func<JoystickTurnTypeProxy, JoystickTurnType>(JoystickSensor.TurnTypeConverter.Instance.ToTurnType);
            }
            // Select is deferred, so each proxy turn type is mapped only when the caller
            // enumerates the result, not inside this method.
            return vector.Select<JoystickTurnTypeProxy, JoystickTurnType>(selector);
        }

        public override Brimeto.Ssi.Interfaces.Joystick.IJoystickTurn CreateTurn(JoystickTurnType turnType)
        {
            if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }
            // The proxy turn is created first and then wrapped according to the requested type.
            // PRESET_DIRECTION yields a PresetTurnAdapter and VARIABLE_DIRECTION a
            // VariableTurnAdapter. Any other value throws ArgumentOutOfRangeException.
            IJoystickTurnProxy turnProxy = this.joystickProxy.createTurn(MappingTable<JoystickSensor.TurnTypeMap, JoystickTurnType, JoystickTurnTypeProxy>.Map.MapKeyToValue(turnType));
            return ((turnType != JoystickTurnType.PRESET_DIRECTION) ? ((turnType != JoystickTurnType.VARIABLE_DIRECTION) ? throw new ArgumentOutOfRangeException("turnType") : ((Brimeto.Ssi.Interfaces.Joystick.IJoystickTurn) new VariableTurnAdapter(turnProxy))) : new PresetTurnAdapter(turnProxy));
        }

        public override void StartJoystick(Brimeto.Ssi.Interfaces.Joystick.IJoystickTurn turn)
        {
            if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }
            // Only adapters that carry a proxy, such as those from CreateTurn, are accepted. A
            // null turn also fails this cast, so it ends in the same ArgumentException.
            IProxyObjectHolder<IJoystickTurnProxy> holder = turn as IProxyObjectHolder<IJoystickTurnProxy>;
            if (holder == null)
            {
                throw new ArgumentException("Unkown JoystickTurn subclass", "turn");
            }
            this.currentTurn = holder.ProxyObject;
            this.joystickProxy.startJoystick(this.currentTurn);
        }

        public override void StopJoystick()
        {
            if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }
            this.joystickProxy.stopJoystick();
            // currentTurn is cleared only after stopJoystick returns. If that call throws, the
            // field keeps the last started turn.
            this.currentTurn = null;
        }
    }

    /// <summary>
    /// Idle-angles facade. It supports one-shot reads and also tracks the streaming state of change
    /// notifications.
    /// </summary>
    internal class IdleAnglesSensor : SsiIdleAnglesBase
    {
        /// <summary>
        /// Locked by both the start and stop methods, so their state transitions and proxy calls
        /// never interleave.
        /// </summary>
        private readonly object syncRoot = new object();
        private readonly TotalStationSensor sensor;
        private readonly ListenerBridgeContainer<IdleAnglesEventArgs, IdleAnglesSensor.IdleAnglesListener> idleAnglesListeners;
        private readonly ISsiIdleAnglesProxy idleAnglesProxy;

        public IdleAnglesSensor(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            this.sensor = proxySensor;
            if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }
            this.idleAnglesProxy = ISsiIdleAnglesProxy.getSsiIdleAngles(interfaceProxy);
            // Same bridge pattern as JoystickSensor: the proxy's add and remove listener methods
            // are handed over as delegates.
            this.idleAnglesListeners = new ListenerBridgeContainer<IdleAnglesEventArgs, IdleAnglesSensor.IdleAnglesListener>(proxySensor, new Action<IdleAnglesSensor.IdleAnglesListener>(this.idleAnglesProxy.addIdleAnglesChangedListener), new Action<IdleAnglesSensor.IdleAnglesListener>(this.idleAnglesProxy.removeIdleAnglesChangedListener));
        }

        /// <summary>
        /// Proxy callback that converts each idle-angles event into IdleAnglesEventArgs and puts it
        /// on the assigned queue.
        /// </summary>
        private class IdleAnglesListener : IIdleAnglesChangedListenerProxy, IListenerBridge<IdleAnglesEventArgs>
        {
            private IEventInvokeQueue<IdleAnglesEventArgs> eventInvokeQueue;
            private EventHandler<IdleAnglesEventArgs> eventHandler;

            public IdleAnglesListener()
            {
            }

            public IEventInvokeQueue<IdleAnglesEventArgs> EventInvokeQueue
            {
                get =>
                    this.eventInvokeQueue;
                set
                {
                    this.eventInvokeQueue = value;
                }
            }

            public EventHandler<IdleAnglesEventArgs> EventHandler
            {
                get =>
                    this.eventHandler;
                set
                {
                    this.eventHandler = value;
                }
            }

            public override void onIdleAnglesChanged(IdleAnglesChangedEventProxy idleAnglesChangedEvent)
            {
                // The angles are read from the event before the queue check, so they are fetched
                // even when the event is then dropped.
                SphericalAnglesProxy proxy = idleAnglesChangedEvent.getAngles();
                IEventInvokeQueue<IdleAnglesEventArgs> eventInvokeQueue = this.EventInvokeQueue;
                if (eventInvokeQueue == null)
                {
                    return;
                }
                // The horizontal and vertical proxy angles are copied into a new SphericalAngles,
                // so queued args do not reference the proxy object.
                eventInvokeQueue.Enqueue(new IdleAnglesEventArgs(new SphericalAngles(proxy.getHorizontalAngle(), proxy.getVerticalAngle())));
            }
        }

        public override event EventHandler<IdleAnglesEventArgs> IdleAnglesChanged
        {
            add
            {
                this.idleAnglesListeners.Add(value);
            }
            remove
            {
                this.idleAnglesListeners.Remove(value);
            }
        }

        /// <summary>
        /// One-shot read of the current idle angles, independent of whether streaming is active.
        /// </summary>
        public override SphericalAngles GetIdleAngles()
        {
            if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }
            SphericalAnglesProxy proxy = this.idleAnglesProxy.getIdleAngles();
            return new SphericalAngles(proxy.getHorizontalAngle(), proxy.getVerticalAngle());
        }

        public override void StartStreamingIdleAngles()
        {
            lock (this.syncRoot)
            {
                if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
                {
                    throw new NotConnectedException();
                }
                // The state goes STARTING, then STREAMING once the proxy call returns. If the call
                // throws, the state becomes STOPPED and the original exception is rethrown with
                // its stack intact.
                base.CurrentStreamingState = StreamingState.STARTING;
                try
                {
                    this.idleAnglesProxy.startStreamingIdleAngles();
                    base.CurrentStreamingState = StreamingState.STREAMING;
                }
                catch (Exception)
                {
                    base.CurrentStreamingState = StreamingState.STOPPED;
                    throw;
                }
            }
        }

        public override void StopStreamingIdleAngles()
        {
            lock (this.syncRoot)
            {
                if (this.sensor.ConnectionState != ConnectionState.CONNECTED)
                {
                    throw new NotConnectedException();
                }
                // The state goes STOPPING, then STOPPED on success. If the proxy call throws, the
                // state is set back to STREAMING, whatever it was before, and the exception is
                // rethrown.
                base.CurrentStreamingState = StreamingState.STOPPING;
                try
                {
                    this.idleAnglesProxy.stopStreamingIdleAngles();
                    base.CurrentStreamingState = StreamingState.STOPPED;
                }
                catch (Exception)
                {
                    base.CurrentStreamingState = StreamingState.STREAMING;
                    throw;
                }
            }
        }
    }
}
