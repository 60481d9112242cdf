/*
 * Exposes link-quality monitoring for a proxied sensor. Quality checks are forwarded to the
 * communication-quality proxy only while the sensor is connected. Handlers attached to
 * LinkQualityChanged are registered through a listener bridge container, which adds and removes
 * listeners on the proxy. Each listener turns an incoming quality callback into
 * LinkQualityChangedEventArgs and puts it on its event invoke queue rather than calling handlers
 * directly.
 */
using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.CommunicationQuality;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
    internal class CommunicationQualityMonitor : SsiCommunicationQualityBetaBase {
        private readonly ProxySensor sensor;
        private readonly ISsiCommunicationQualityBetaProxy communicationQuality;
        private readonly ListenerBridgeContainer<LinkQualityChangedEventArgs, LinkQualityListener> listeners;
        private readonly object syncRoot = new object();

        /// <summary>
        /// Unlike the corrections adapter, construction does not require a connection; only
        /// CheckCommunicationQuality checks it.
        /// </summary>
        public CommunicationQualityMonitor(ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy) {
            sensor = proxySensor;
            communicationQuality = ISsiCommunicationQualityBetaProxy.getSsiCommunicationQualityBeta(interfaceProxy);
            // The container receives the sensor plus the proxy's add and remove methods, so
            // subscribing to and unsubscribing from the event drive listener registration on the
            // proxy.
            listeners = new ListenerBridgeContainer<LinkQualityChangedEventArgs, LinkQualityListener>(
                proxySensor,
                new Action<LinkQualityListener>(communicationQuality.addLinkQualityListener),
                new Action<LinkQualityListener>(communicationQuality.removeLinkQualityListener));
        }

        public override event EventHandler<LinkQualityChangedEventArgs> LinkQualityChanged {
            add {
                listeners.Add(value);
            }
            remove {
                listeners.Remove(value);
            }
        }

        public override void CheckCommunicationQuality(double timeout) {
            // Throws for every state other than Connected before the timeout is forwarded to the
            // proxy.
            if ((sensor.ConnectionState == ConnectionState.Connected ? 1 : 0) == 0) {
                throw new NotConnectedException();
            }
            communicationQuality.checkCommunicationQuality(timeout);
        }

        private class LinkQualityListener : ILinkQualityListenerProxy, IListenerBridge<LinkQualityChangedEventArgs> {
            private IEventInvokeQueue<LinkQualityChangedEventArgs> eventInvokeQueue;
            private EventHandler<LinkQualityChangedEventArgs> eventHandler;

            public LinkQualityListener() { }

            public IEventInvokeQueue<LinkQualityChangedEventArgs> EventInvokeQueue {
                get {
                    return eventInvokeQueue;
                }
                set {
                    eventInvokeQueue = value;
                }
            }

            public EventHandler<LinkQualityChangedEventArgs> EventHandler {
                get {
                    return eventHandler;
                }
                set {
                    eventHandler = value;
                }
            }

            public override void linkQuality(LinkQualityEventProxy linkQualityChangedEvent) {
                // Reads the queue once so the null check and Enqueue use the same reference; a
                // callback that arrives while no queue is set is dropped.
                IEventInvokeQueue<LinkQualityChangedEventArgs> queue = EventInvokeQueue;
                if (queue == null) {
                    return;
                }
                queue.Enqueue(new LinkQualityChangedEventArgs(linkQualityChangedEvent.getQuality()));
            }
        }
    }
}
