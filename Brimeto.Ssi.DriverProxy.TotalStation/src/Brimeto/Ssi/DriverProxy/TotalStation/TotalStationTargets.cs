/*
 * Gives callers the total station's target handling: listing supported target types, reading,
 * creating and setting the current target, and raising an event when it changes. Every call goes
 * through one targets proxy obtained from the interface proxy at construction, and every member
 * except the event accessors first checks the sensor's connection state. ConvertTarget turns proxy
 * targets into typed wrappers, using TargetTypeMapping to translate between the public TargetType
 * and the proxy's TargetTypeProxy. SetTarget reverses this by pulling the proxy back out of a
 * wrapper. Change notices arrive on a private listener class that converts the target and queues
 * the event.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class TotalStationTargets : SsiTargetsBase
    {
        /// <summary>
        /// Source of the connection state checked before each proxy call; it is also handed to the
        /// listener container.
        /// </summary>
        private readonly TotalStationSensor _sensor;

        /// <summary>
        /// Assigned only in the constructor and only when the sensor is connected, because the
        /// constructor throws otherwise.
        /// </summary>
        private readonly ISsiTargetsProxy _targetsProxy;

        /// <summary>
        /// Holds the event's subscribers; it is given the proxy's add and remove listener methods
        /// as delegates.
        /// </summary>
        private readonly ListenerBridgeContainer<TargetChangedEventArgs, TargetChangedListener> _targetChangedListeners;

        public TotalStationTargets(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            this._sensor = proxySensor;
            // A ConnectionState of 0 counts as not connected throughout this class. In that case
            // no proxy is fetched and NotConnectedException is thrown, so no instance ever exists
            // without a targets proxy.
            if (this._sensor.ConnectionState != 0)
            {
                this._targetsProxy = ISsiTargetsProxy.getSsiTargets(interfaceProxy);
                // The container receives the sensor and the proxy's addTargetChangedListener and
                // removeTargetChangedListener as delegates, which ties event subscription to this
                // particular proxy.
                this._targetChangedListeners = new ListenerBridgeContainer<TargetChangedEventArgs, TargetChangedListener>(this._sensor, new Action<TargetChangedListener>(this._targetsProxy.addTargetChangedListener), new Action<TargetChangedListener>(this._targetsProxy.removeTargetChangedListener));
                return;
            }
            throw new global::Brimeto.Ssi.NotConnectedException();
        }

        /// <summary>
        /// Add and remove pass straight to the listener container and, unlike the other members, do
        /// not check the connection state.
        /// </summary>
        public override event EventHandler<TargetChangedEventArgs> TargetChanged
        {
            add
            {
                this._targetChangedListeners.Add(value);
            }
            remove
            {
                this._targetChangedListeners.Remove(value);
            }
        }

        public override IEnumerable<TargetType> ListSupportedTargetTypes()
        {
            if (this._sensor.ConnectionState != 0)
            {
                // The proxy's list is fetched now, but the query is deferred. Each type is mapped
                // to TargetType only when the result is enumerated, and the mapping runs again on
                // every enumeration.
                return from x in this._targetsProxy.listSupportedTargetTypes()
                       select TargetTypeMapping.Map.MapValueToKey(x);
            }
            throw new global::Brimeto.Ssi.NotConnectedException();
        }

        public override ITarget GetTarget()
        {
            if (this._sensor.ConnectionState != 0)
            {
                // Each call builds a new wrapper around the proxy's current target, so two calls
                // return different objects even when the target is the same.
                return ConvertTarget(this._targetsProxy.getCurrentTarget());
            }
            throw new global::Brimeto.Ssi.NotConnectedException();
        }

        public override void SetTarget(ITarget target)
        {
            // The connection check runs first, so a disconnected sensor reports
            // NotConnectedException even when the argument is also invalid.
            if (this._sensor.ConnectionState == 0)
            {
                throw new global::Brimeto.Ssi.NotConnectedException();
            }
            // Only wrappers that hold a target proxy, such as those derived from TargetBase, can
            // be set. A null target or a foreign ITarget implementation yields null here and
            // raises ArgumentException.
            IProxyObjectHolder<ITargetProxy> proxyObjectHolder = target as IProxyObjectHolder<ITargetProxy>;
            if (proxyObjectHolder == null)
            {
                throw new ArgumentException("Unknown Target subclass", "target");
            }
            this._targetsProxy.setTarget(proxyObjectHolder.ProxyObject);
        }

        public override ITarget CreateTarget(TargetType targetType)
        {
            if (this._sensor.ConnectionState != 0)
            {
                // The public type is mapped to the proxy type, the proxy creates the target, and
                // the result is wrapped. For example, TargetType.PrismId becomes TT_PrismId and
                // comes back as a PrismIdTarget.
                return ConvertTarget(this._targetsProxy.createTarget(TargetTypeMapping.Map.MapKeyToValue(targetType)));
            }
            throw new global::Brimeto.Ssi.NotConnectedException();
        }

        /// <summary>
        /// Picks the wrapper class from the proxy's reported type, so callers can cast the result
        /// to the matching target interface. For example, a TT_PrismWithSize proxy becomes a
        /// PrismWithSizeTarget that exposes TargetSize. Every type in TargetTypeMapping has a case
        /// here, so a new target type needs an entry in both places. A type that reaches the switch
        /// without a case throws ArgumentOutOfRangeException.
        /// </summary>
        private static ITarget ConvertTarget(ITargetProxy targetProxy)
        {
            TargetType targetType = TargetTypeMapping.Map.MapValueToKey(targetProxy.getTargetType());
            switch (targetType)
            {
                case TargetType.DirectReflex:
                    return new DirectReflexTarget(targetProxy, targetType);
                case TargetType.DirectReflexHighPowerLaser:
                    return new DirectReflexHighPowerLaserTarget(targetProxy, targetType);
                case TargetType.DirectReflexAdvanced:
                    return new DirectReflexAdvancedTarget(targetProxy, targetType);
                case TargetType.Prism:
                    return new PrismTarget(targetProxy, targetType);
                case TargetType.PrismId:
                    return new PrismIdTarget(targetProxy, targetType);
                case TargetType.PrismAdvanced:
                    return new AdvancedPrismTarget(targetProxy, targetType);
                case TargetType.Brimeto360:
                    return new Brimeto360Target(targetProxy, targetType);
                case TargetType.Brimeto360Passive:
                    return new Brimeto360PassiveTarget(targetProxy, targetType);
                case TargetType.BrimetoMultiTrack:
                    return new MultiTrackTarget(targetProxy, targetType);
                case TargetType.BrimetoMultiTrackPassive:
                    return new PassiveMultiTrackTarget(targetProxy, targetType);
                case TargetType.BrimetoMultiTrackMachineControl:
                    return new MachineControlTarget(targetProxy, targetType);
                case TargetType.PrismFinelock:
                    return new PrismFinelockTarget(targetProxy, targetType);
                case TargetType.PrismFinelockLongRange:
                    return new PrismFinelockLongRangeTarget(targetProxy, targetType);
                case TargetType.PrismLongRange:
                    return new PrismLongRangeTarget(targetProxy, targetType);
                case TargetType.GreenHighPowerLaser:
                    return new GreenHighPowerLaserTarget(targetProxy, targetType);
                case TargetType.BrimetoActiveTrack360:
                    return new ActiveTrack360Target(targetProxy, targetType);
                case TargetType.PrismWithSize:
                    return new PrismWithSizeTarget(targetProxy, targetType);
                case TargetType.ReflectiveFoilSticker:
                    return new ReflectiveFoilStickerTarget(targetProxy, targetType);
                case TargetType.CateyeSticker:
                    return new CateyeStickerTarget(targetProxy, targetType);
                case TargetType.Prism360Degree:
                    return new Prism360Target(targetProxy, targetType);
                case TargetType.Cateye360Degree:
                    return new Cateye360DegreeTarget(targetProxy, targetType);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Callback object for the targets proxy's change notices; it turns each notice into
        /// TargetChangedEventArgs holding a typed wrapper.
        /// </summary>
        private class TargetChangedListener : ITargetChangedListenerProxy, IListenerBridge<TargetChangedEventArgs>
        {
            /// <summary>
            /// Queue that delivers the converted events; while it is null, notices are dropped.
            /// </summary>
            public IEventInvokeQueue<TargetChangedEventArgs> EventInvokeQueue
            {
                get;
                set;
            }

            /// <summary>
            /// Handler this bridge stands for; targetChanged itself never calls it and only uses
            /// the queue.
            /// </summary>
            public EventHandler<TargetChangedEventArgs> EventHandler
            {
                get;
                set;
            }

            public override void targetChanged(TargetChangedEventProxy arg0)
            {
                // The queue is read into a local once, so if it is reset to null between the check
                // and Enqueue, no null dereference can occur.
                IEventInvokeQueue<TargetChangedEventArgs> eventInvokeQueue = this.EventInvokeQueue;
                if (eventInvokeQueue != null)
                {
                    eventInvokeQueue.Enqueue(new TargetChangedEventArgs(TotalStationTargets.ConvertTarget(arg0.getTarget())));
                }
            }
        }

        /// <summary>
        /// Two-way table between TargetType and TargetTypeProxy. CreateTarget maps key to value,
        /// while ConvertTarget and ListSupportedTargetTypes map value to key.
        /// </summary>
        private class TargetTypeMapping : MappingTable<TargetTypeMapping, TargetType, TargetTypeProxy>
        {
            /// <summary>
            /// Holds 21 pairs, one for each case in ConvertTarget; each maps a public type to the
            /// proxy type of the same name with a TT_ prefix.
            /// </summary>
            protected override void Fill()
            {
                base.Add(TargetType.DirectReflex, TargetTypeProxy.TT_DirectReflex);
                base.Add(TargetType.BrimetoActiveTrack360, TargetTypeProxy.TT_BrimetoActiveTrack360);
                base.Add(TargetType.DirectReflexAdvanced, TargetTypeProxy.TT_DirectReflexAdvanced);
                base.Add(TargetType.Prism360Degree, TargetTypeProxy.TT_Prism360Degree);
                base.Add(TargetType.Cateye360Degree, TargetTypeProxy.TT_Cateye360Degree);
                base.Add(TargetType.PrismLongRange, TargetTypeProxy.TT_PrismLongRange);
                base.Add(TargetType.DirectReflexHighPowerLaser, TargetTypeProxy.TT_DirectReflexHighPowerLaser);
                base.Add(TargetType.GreenHighPowerLaser, TargetTypeProxy.TT_GreenHighPowerLaser);
                base.Add(TargetType.Prism, TargetTypeProxy.TT_Prism);
                base.Add(TargetType.PrismAdvanced, TargetTypeProxy.TT_PrismAdvanced);
                base.Add(TargetType.Brimeto360, TargetTypeProxy.TT_Brimeto360);
                base.Add(TargetType.BrimetoMultiTrack, TargetTypeProxy.TT_BrimetoMultiTrack);
                base.Add(TargetType.Brimeto360Passive, TargetTypeProxy.TT_Brimeto360Passive);
                base.Add(TargetType.PrismFinelockLongRange, TargetTypeProxy.TT_PrismFinelockLongRange);
                base.Add(TargetType.CateyeSticker, TargetTypeProxy.TT_CateyeSticker);
                base.Add(TargetType.ReflectiveFoilSticker, TargetTypeProxy.TT_ReflectiveFoilSticker);
                base.Add(TargetType.PrismWithSize, TargetTypeProxy.TT_PrismWithSize);
                base.Add(TargetType.PrismId, TargetTypeProxy.TT_PrismId);
                base.Add(TargetType.PrismFinelock, TargetTypeProxy.TT_PrismFinelock);
                base.Add(TargetType.BrimetoMultiTrackMachineControl, TargetTypeProxy.TT_BrimetoMultiTrackMachineControl);
                base.Add(TargetType.BrimetoMultiTrackPassive, TargetTypeProxy.TT_BrimetoMultiTrackPassive);
            }
        }
    }
}
