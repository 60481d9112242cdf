/*
 * Exposes the station's servo proxy through the library's servo base class. It translates
 * parameter types, feature types and turn states with three mapping tables. CreateTurnToParameter
 * and CreateTurnToFeature obtain proxy objects from the station and wrap them in library classes
 * whose setters write each change through to the proxy. The caller sets values on those wrappers,
 * and TurnTo unwraps them through IProxyObjectHolder and passes the underlying proxies to the
 * servo. Turn-state changes come back from the proxy through a listener bridge that maps each
 * state and queues event args. Every method that calls the station requires a connected sensor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Servo;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Servo;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class ServoSensor : SsiServoBase
    {
        /// <summary>
        /// Used for the connection checks and handed to the listener container.
        /// </summary>
        private readonly TotalStationSensor sensor;
        private readonly ISsiServoProxy servoProxy;
        /// <summary>
        /// Holds the settings proxy built by the most recent TurnTo(TurnToSettings) call until the
        /// next call replaces it.
        /// </summary>
        private TurnToSettingsProxy turnToSettingsProxy;
        /// <summary>
        /// Registers bridge listeners with the servo proxy and removes them through the add and
        /// remove delegates supplied in the constructor.
        /// </summary>
        private readonly ListenerBridgeContainer<TurnToStateChangedEventArgs, TurnToStateListener> turnToStateListeners;
        /// <summary>
        /// Holds the parameter proxy passed by the most recent TurnTo(ITurnToParameter) call.
        /// </summary>
        private ITurnToParameterProxy turnToParameterProxy;

        /// <summary>
        /// Three parameter types, each paired with its TTPT_ proxy value.
        /// </summary>
        private class ParameterTypeMap : MappingTable<ParameterTypeMap, TurnToParameterType, TurnToParameterTypeProxy>
        {
            protected override void Fill()
            {
                Add(TurnToParameterType.Angle, TurnToParameterTypeProxy.TTPT_Angle);
                Add(TurnToParameterType.HorizontalAngle, TurnToParameterTypeProxy.TTPT_HorizontalAngle);
                Add(TurnToParameterType.VerticalAngle, TurnToParameterTypeProxy.TTPT_VerticalAngle);
            }
        }

        /// <summary>
        /// Three feature types, each paired with its TTFT_ proxy value.
        /// </summary>
        private class FeatureTypeMap : MappingTable<FeatureTypeMap, TurnToFeatureType, TurnToFeatureTypeProxy>
        {
            protected override void Fill()
            {
                Add(TurnToFeatureType.DUALSPEED, TurnToFeatureTypeProxy.TTFT_DualSpeed);
                Add(TurnToFeatureType.SERVOFOCUS, TurnToFeatureTypeProxy.TTFT_ServoFocus);
                Add(TurnToFeatureType.SPEED, TurnToFeatureTypeProxy.TTFT_Speed);
            }
        }

        /// <summary>
        /// Only two states exist on either side, not turning and turning.
        /// </summary>
        private class TurnToStateMap : MappingTable<TurnToStateMap, TurnToState, TurnToStateProxy>
        {
            protected override void Fill()
            {
                Add(TurnToState.NOTTURNING, TurnToStateProxy.TTS_NotTurning);
                Add(TurnToState.TURNING, TurnToStateProxy.TTS_Turning);
            }
        }

        /// <summary>
        /// Called by the servo proxy when the turn state changes. It converts the proxy event into
        /// library event args and queues them, so the handler is not called directly from the proxy
        /// callback.
        /// </summary>
        private class TurnToStateListener : ITurnToStateChangedListenerProxy, IListenerBridge<TurnToStateChangedEventArgs>
        {
            private IEventInvokeQueue<TurnToStateChangedEventArgs> eventInvokeQueue;
            private EventHandler<TurnToStateChangedEventArgs> eventHandler;

            public IEventInvokeQueue<TurnToStateChangedEventArgs> EventInvokeQueue { get => eventInvokeQueue; set => eventInvokeQueue = value; }
            public EventHandler<TurnToStateChangedEventArgs> EventHandler { get => eventHandler; set => eventHandler = value; }

            public override void turnToStateChanged(TurnToStateChangedEventProxy turnToStateChangedEvent)
            {
                // The queue is read into a local once, so a concurrent reset to null between the
                // check and the use cannot cause a null dereference.
                var eventInvokeQueue = EventInvokeQueue;
                // State changes that arrive while no queue is set are dropped.
                if (eventInvokeQueue == null)
                    return;
                eventInvokeQueue.Enqueue(new TurnToStateChangedEventArgs(MappingTable<TurnToStateMap, TurnToState, TurnToStateProxy>.Map.MapValueToKey(turnToStateChangedEvent.getTurnToState())));
            }
        }

        public ServoSensor(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            sensor = proxySensor;
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }

            servoProxy = ISsiServoProxy.getSsiServo(interfaceProxy);
            // The proxy's add and remove methods are passed as delegates, so the container decides
            // when a listener is registered with the station.
            turnToStateListeners = new ListenerBridgeContainer<TurnToStateChangedEventArgs, TurnToStateListener>(sensor, servoProxy.addTurnToStateChangedListener, servoProxy.removeTurnToStateChangedListener);
        }

        /// <summary>
        /// Subscribing and unsubscribing both go through the listener container, which owns the
        /// proxy registration.
        /// </summary>
        public override event EventHandler<TurnToStateChangedEventArgs> TurnToStateChanged { add => turnToStateListeners.Add(value); remove => turnToStateListeners.Remove(value); }
        /// <summary>
        /// Queries the proxy on every read, with nothing cached.
        /// </summary>
        public override TurnToState TurnToState => MappingTable<TurnToStateMap, TurnToState, TurnToStateProxy>.Map.MapValueToKey(servoProxy.getTurnToState());

        public override IEnumerable<TurnToParameterType> ListSupportedTurnToParameterTypes()
        {
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }

            var turnToParameterTypeVector = servoProxy.listSupportedTurnToParameterTypes();
            // Mapped lazily, so each proxy value is converted only as the caller enumerates the
            // result.
            return turnToParameterTypeVector.Select(proxy => MappingTable<ParameterTypeMap, TurnToParameterType, TurnToParameterTypeProxy>.Map.MapValueToKey(proxy));
        }
        public override IEnumerable<TurnToFeatureType> ListSupportedTurnToFeatureTypes(TurnToParameterType turnToParameterType)
        {
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }
            // The supported features depend on the parameter type, which is mapped to its proxy
            // value before the query.
            var turnToFeatureTypeVector = servoProxy.listSupportedTurnToFeatureTypes(MappingTable<ParameterTypeMap, TurnToParameterType, TurnToParameterTypeProxy>.Map.MapKeyToValue(turnToParameterType));
            return turnToFeatureTypeVector.Select(proxy => MappingTable<FeatureTypeMap, TurnToFeatureType, TurnToFeatureTypeProxy>.Map.MapValueToKey(proxy));
        }

        public override ITurnToParameter CreateTurnToParameter(TurnToParameterType turnToParameterType)
        {
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }

            // The proxy parameter is created before the switch, so an unhandled type throws only
            // after the station has already created it.
            var proxy = servoProxy.createTurnToParameter(MappingTable<ParameterTypeMap, TurnToParameterType, TurnToParameterTypeProxy>.Map.MapKeyToValue(turnToParameterType));

            switch (turnToParameterType)
            {
                case TurnToParameterType.ANGLE:
                    return new AngleParameter(proxy);
                case TurnToParameterType.HORIZONTALANGLE:
                    return new HorizontalAngleParameter(proxy);
                case TurnToParameterType.VERTICALANGLE:
                    // Vertical angle has no dedicated wrapper here and uses TurnToParameterAdapter
                    // instead.
                    return new TurnToParameterAdapter(proxy);
                default:
                    throw new ArgumentOutOfRangeException(nameof(turnToParameterType));
            }
        }

        public override ITurnToFeature CreateTurnToFeature(TurnToFeatureType turnToFeatureType)
        {
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }

            // The same order applies as for parameters: the proxy feature is created first and the
            // wrapper is chosen afterwards.
            var proxy = servoProxy.createTurnToFeature(MappingTable<FeatureTypeMap, TurnToFeatureType, TurnToFeatureTypeProxy>.Map.MapKeyToValue(turnToFeatureType));

            switch (turnToFeatureType)
            {
                case TurnToFeatureType.SPEED:
                    return new SpeedFeature(proxy);
                case TurnToFeatureType.DUALSPEED:
                    return new DualSpeedFeature(proxy);
                case TurnToFeatureType.SERVOFOCUS:
                    return new ServoFocusFeature(proxy);
                default:
                    throw new ArgumentOutOfRangeException(nameof(turnToFeatureType));
            }
        }

        public override void TurnTo(ITurnToParameter parameter)
        {
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }

            // Only wrappers that expose their proxy object are accepted, because the servo proxy
            // needs the underlying object itself.
            if (!(parameter is IProxyObjectHolder<ITurnToParameterProxy> holder))
            {
                throw new ArgumentException(@"Unknown TurnToParmeter Subclass", nameof(parameter));
            }

            // The field is set before the turn is sent, so it holds this proxy even if the turnTo
            // call fails.
            this.turnToParameterProxy = holder.ProxyObject;

            servoProxy.turnTo(this.turnToParameterProxy);
        }
        public override void TurnTo(TurnToSettings turnToSettings)
        {
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }

            var holder = turnToSettings.Parameter as IProxyObjectHolder<ITurnToParameterProxy>;
            if (holder == null)
            {
                throw new ArgumentException(@"Unknown TurnToParmeter Subclass", nameof(turnToSettings));
            }


            // Features are added in the order they are enumerated. The first feature without a
            // proxy throws before anything is sent to the station.
            var featureUuids = new TurnToFeatureVector();
            foreach (var feature in turnToSettings.Features)
            {
                var listHolder = feature as IProxyObjectHolder<ITurnToFeatureProxy>;
                if (listHolder == null)
                {
                    throw new ArgumentException($"Unknown TurnToFeature Subclass", nameof(turnToSettings));
                }

                featureUuids.Add(listHolder.ProxyObject);
            }

            // Combines the parameter proxy and the feature vector into one settings object for the
            // station.
            turnToSettingsProxy = new TurnToSettingsProxy(holder.ProxyObject, featureUuids);

            servoProxy.turnTo(turnToSettingsProxy);
        }

        public override void CancelTurnTo()
        {
            if (sensor.ConnectionState != ConnectionState.CONNECTED)
            {
                throw new NotConnectedException();
            }

            servoProxy.cancelTurnTo();
        }
    }

    /// <summary>
    /// Wraps a dual-speed feature proxy. The maximum speed is passed to the base constructor, and
    /// the current speeds are then read from the proxy.
    /// </summary>
    internal class DualSpeedFeature : TurnToFeatureDualSpeed, IProxyObjectHolder<ITurnToFeatureProxy>
    {
        private ITurnToFeatureProxy proxyObject;

        /// <summary>
        /// GetDualSpeedProxy is static because it is called in the base constructor argument,
        /// before any instance member can be used.
        /// </summary>
        public DualSpeedFeature(ITurnToFeatureProxy proxyObject) : base(GetDualSpeedProxy(proxyObject).getMaximumSpeed())
        {
            ProxyObject = proxyObject;
            UpdateFromProxy();
        }

        private static ITurnToFeatureDualSpeedProxy GetDualSpeedProxy(ITurnToFeatureProxy proxyObject)
        {
            return ITurnToFeatureProxy.getTurnToFeatureDualSpeed(proxyObject);
        }

        /// <summary>
        /// The setter updates the base value first and the proxy second. If the base setter throws,
        /// the proxy keeps its old value.
        /// </summary>
        public override double HorizontalAngleSpeed
        {
            get => base.HorizontalAngleSpeed;
            set
            {
                base.HorizontalAngleSpeed = value;
                GetDualSpeedProxy(ProxyObject).setHorizontalAngleSpeed(value);
            }
        }
        public override double VerticalAngleSpeed
        {
            get => base.VerticalAngleSpeed;
            set
            {
                base.VerticalAngleSpeed = value;
                GetDualSpeedProxy(ProxyObject).setVerticalAngleSpeed(value);
            }
        }

        public ITurnToFeatureProxy ProxyObject
        {
            get => this.proxyObject;
            private set => this.proxyObject = value;
        }
        /// <summary>
        /// Writes the base properties directly and so bypasses the overriding setters, which means
        /// values read from the proxy are not written back to it.
        /// </summary>
        public void UpdateFromProxy()
        {
            base.HorizontalAngleSpeed = GetDualSpeedProxy(ProxyObject).getHorizontalAngleSpeed();
            base.VerticalAngleSpeed = GetDualSpeedProxy(ProxyObject).getVerticalAngleSpeed();
        }
    }

    /// <summary>
    /// Wraps a servo-focus feature proxy, and the constructor copies the proxy's current slope
    /// distance.
    /// </summary>
    internal class ServoFocusFeature : TurnToFeatureServoFocus, IProxyObjectHolder<ITurnToFeatureProxy>
    {
        private ITurnToFeatureProxy proxyObject;

        public ServoFocusFeature(ITurnToFeatureProxy proxyObject)
        {
            this.ProxyObject = proxyObject;
            this.UpdateFromProxy();
        }

        public override double SlopeDistance
        {
            get => base.SlopeDistance;
            set
            {
                base.SlopeDistance = value;
                ITurnToFeatureProxy.getTurnToFeatureServoFocus(ProxyObject).setSlopeDistance(value);
            }
        }
        public ITurnToFeatureProxy ProxyObject
        {
            get => this.proxyObject;
            private set => this.proxyObject = value;
        }
        /// <summary>
        /// Uses the base setter, so the value read from the proxy is not sent back to it.
        /// </summary>
        public void UpdateFromProxy()
        {
            base.SlopeDistance = ITurnToFeatureProxy.getTurnToFeatureServoFocus(ProxyObject).getSlopeDistance();
        }
    }

    /// <summary>
    /// Wraps a speed feature proxy, passing its maximum speed to the base constructor.
    /// </summary>
    internal class SpeedFeature : TurnToFeatureSpeed, IProxyObjectHolder<ITurnToFeatureProxy>
    {
        private ITurnToFeatureProxy proxyObject;

        /// <summary>
        /// Unlike the other wrappers, the constructor does not call UpdateFromProxy. Speed keeps
        /// the base value until it is set or UpdateFromProxy is called.
        /// </summary>
        public SpeedFeature(ITurnToFeatureProxy proxyObject) : base(GetSpeedProxy(proxyObject).getMaximumSpeed())
        {
            ProxyObject = proxyObject;
        }

        private static ITurnToFeatureSpeedProxy GetSpeedProxy(ITurnToFeatureProxy proxyObject)
        {
            return ITurnToFeatureProxy.getTurnToFeatureSpeed(proxyObject);
        }

        public override double Speed
        {
            get => base.Speed;
            set
            {
                base.Speed = value;
                GetSpeedProxy(ProxyObject).setSpeed(value);
            }
        }
        public ITurnToFeatureProxy ProxyObject
        {
            get => this.proxyObject;
            private set => this.proxyObject = value;
        }

        public void UpdateFromProxy()
        {
            base.Speed = GetSpeedProxy(ProxyObject).getSpeed();
        }
    }

    /// <summary>
    /// Wraps an angle parameter proxy so that setting Angles also updates the proxy.
    /// </summary>
    internal class AngleParameter : TurnToParameterAngle, IProxyObjectHolder<ITurnToParameterProxy>
    {
        private ITurnToParameterProxy proxyObject;

        /// <summary>
        /// The base is built from fixed values, and the constructor does not read the proxy. Angles
        /// keeps the base value until it is set or UpdateFromProxy is called.
        /// </summary>
        public AngleParameter(ITurnToParameterProxy proxyObject) : base(0, Math.PI, Math.PI, 2 * Math.PI)
        {
            this.ProxyObject = proxyObject;
        }

        /// <summary>
        /// The angle-specific proxy is fetched again from ProxyObject on every access.
        /// </summary>
        private ITurnToParameterAngleProxy AngleProxy => ITurnToParameterProxy.getTurnToParameterAngle(ProxyObject);

        public override SphericalAngles Angles
        {
            get { return base.Angles; }
            set
            {
                base.Angles = value;
                // A new proxy angle pair is built from the horizontal and vertical components of
                // the value just stored.
                this.AngleProxy.setAngles(new SphericalAnglesProxy(value.HorizontalAngle, value.VerticalAngle));
            }
        }

        public ITurnToParameterProxy ProxyObject
        {
            get => this.proxyObject;
            private set => this.proxyObject = value;
        }
        public void UpdateFromProxy()
        {
            SphericalAnglesProxy angles = this.AngleProxy.getAngles();
            // Assigning the base property avoids the override, so the angles read from the proxy
            // are not written back to it.
            base.Angles = new SphericalAngles(angles.getHorizontalAngle(), angles.getVerticalAngle());
        }
    }

    /// <summary>
    /// Wraps a horizontal-angle parameter proxy, and the constructor copies the proxy's current
    /// angle.
    /// </summary>
    internal class HorizontalAngleParameter : TurnToParameterHorizontalAngle, IProxyObjectHolder<ITurnToParameterProxy>
    {
        private ITurnToParameterProxy proxyObject;

        public HorizontalAngleParameter(ITurnToParameterProxy proxyObject)
        {
            this.ProxyObject = proxyObject;
            this.UpdateFromProxy();
        }

        public override double HorizontalAngle
        {
            get { return base.HorizontalAngle; }
            set
            {
                base.HorizontalAngle = value;
                ITurnToParameterProxy.getTurnToParameterHorizontalAngle(ProxyObject).setHorizontalAngle(value);
            }
        }

        public ITurnToParameterProxy ProxyObject
        {
            get => this.proxyObject;
            private set => this.proxyObject = value;
        }

        /// <summary>
        /// Uses the base setter, so reading from the proxy does not trigger a write back to it.
        /// </summary>
        public void UpdateFromProxy()
        {
            base.HorizontalAngle = ITurnToParameterProxy.getTurnToParameterHorizontalAngle(ProxyObject).getHorizontalAngle();
        }
    }
}
