// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Bridge), which can't be had: written from its
// callers in the Brimeto.Ssi.DriverProxy.* projects, with only the members they use.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Core;

namespace Brimeto.Ssi.DriverProxy.Common.Bridge
{
    /// <summary>An SDK object that stands for a native proxy object and can read its values anew from it.</summary>
    public interface IProxyObjectHolder<T>
    {
        T ProxyObject { get; }

        void UpdateFromProxy();
    }

    /// <summary>Raises a sensor's events on a thread of their own, in the order the native callbacks came.</summary>
    public interface IEventInvokeQueue<TEventArgs>
    {
        SensorBase Sensor { get; }

        void Enqueue(TEventArgs eventArgs);
    }

    /// <summary>
    /// A native listener that turns each native callback into the event arguments of one application handler and
    /// hands them to its queue.
    /// </summary>
    public interface IListenerBridge<TEventArgs>
    {
        IEventInvokeQueue<TEventArgs> EventInvokeQueue { get; set; }

        EventHandler<TEventArgs> EventHandler { get; set; }
    }

    /// <summary>
    /// Calls one handler with each queued event, on the queue's worker thread; an exception the handler throws is
    /// logged with the sensor and passed to <see cref="EventHandlerExceptionNotifier"/>, and the next event goes on.
    /// </summary>
    public class EventInvokeQueue<TEventArgs> : IEventInvokeQueue<TEventArgs>
    {
        private readonly ProcessingQueue<TEventArgs> queue = new ProcessingQueue<TEventArgs>();

        public EventInvokeQueue(SensorBase sensor, object sender, EventHandler<TEventArgs> handler)
        {
            Sensor = sensor;
            queue.DoWork += (queueSender, args) =>
            {
                try
                {
                    handler(sender, args.Work);
                }
                catch (Exception e)
                {
                    Sensor.ErrorLog("EventHandler<" + typeof(TEventArgs).FullName + ">", e, "Triggering Event handler with " + typeof(TEventArgs).FullName);
                    EventHandlerExceptionNotifier.Instance.OnExceptionOccured(this, e);
                }
            };
        }

        public SensorBase Sensor { get; }

        public void Enqueue(TEventArgs eventArgs)
        {
            queue.QueueForWork(eventArgs);
        }
    }

    /// <summary>
    /// The native listeners behind one event of a feature: each handler added gets a listener of its own, registered
    /// with the native object through the add delegate; removing the handler unregisters its listener.
    /// </summary>
    public class ListenerBridgeContainer<TEventArgs, TListener> where TListener : class, IListenerBridge<TEventArgs>, new()
    {
        private readonly SensorBase sensor;
        private readonly Action<TListener> addListener;
        private readonly Action<TListener> removeListener;
        private readonly List<TListener> listeners = new List<TListener>();

        public ListenerBridgeContainer(SensorBase sensor, Action<TListener> addListener, Action<TListener> removeListener)
        {
            this.sensor = sensor;
            this.addListener = addListener;
            this.removeListener = removeListener;
        }

        public void Add(EventHandler<TEventArgs> handler)
        {
            if (handler == null)
                return;
            var listener = new TListener
            {
                EventHandler = handler,
                EventInvokeQueue = new EventInvokeQueue<TEventArgs>(sensor, sensor, handler),
            };
            lock (listeners)
            {
                addListener(listener);
                listeners.Add(listener);
            }
        }

        /// <summary>The listener of the handler added last; null when none is registered.</summary>
        public TListener GetListener()
        {
            lock (listeners)
            {
                return listeners.Count == 0 ? null : listeners[listeners.Count - 1];
            }
        }

        public void Remove(EventHandler<TEventArgs> handler)
        {
            TListener listener;
            lock (listeners)
            {
                listener = listeners.FindLast(l => l.EventHandler == handler);
                if (listener == null)
                    return;
                listeners.Remove(listener);
                removeListener(listener);
            }
            listener.EventInvokeQueue = null;
        }
    }
}
