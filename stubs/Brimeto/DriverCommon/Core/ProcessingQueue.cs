// Stand-in for the Brimeto SDK core (Brimeto.Ssi.DriverCommon.Core), which can't be had: written from the callers
// in the Brimeto.Ssi.DriverProxy.* projects, with only the members they use.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Brimeto.Ssi.DriverCommon.Core
{
    /// <summary>
    /// Hands queued items, one at a time and in order, to the <see cref="DoWork"/> handlers on a background thread
    /// of its own, so the thread that queues them never waits for the handlers. When <see cref="MaxQueueSize"/> items
    /// wait, the oldest is dropped for the new one.
    /// </summary>
    public class ProcessingQueue<T>
    {
        public delegate void DoWorkDlgt(object sender, WorkEventArgs args);

        private readonly Queue<T> queue = new Queue<T>();
        private Thread worker;

        public event DoWorkDlgt DoWork;

        /// <summary>The most items that wait at once; 0 or less for no limit.</summary>
        public int MaxQueueSize { get; set; }

        public void QueueForWork(T work)
        {
            lock (queue)
            {
                if (MaxQueueSize > 0)
                {
                    while (queue.Count >= MaxQueueSize)
                        queue.Dequeue();
                }
                queue.Enqueue(work);
                if (worker == null)
                {
                    worker = new Thread(Run) { IsBackground = true, Name = "ProcessingQueue<" + typeof(T).Name + ">" };
                    worker.Start();
                }
                Monitor.Pulse(queue);
            }
        }

        private void Run()
        {
            while (true)
            {
                T work;
                lock (queue)
                {
                    while (queue.Count == 0)
                        Monitor.Wait(queue);
                    work = queue.Dequeue();
                }
                DoWork?.Invoke(this, new WorkEventArgs(work));
            }
        }

        public class WorkEventArgs : EventArgs
        {
            public WorkEventArgs(T work)
            {
                Work = work;
            }

            public T Work { get; }
        }
    }

    /// <summary>Tells its subscribers of each exception that an application's event handler threw.</summary>
    public class EventHandlerExceptionNotifier
    {
        public static EventHandlerExceptionNotifier Instance { get; } = new EventHandlerExceptionNotifier();

        public event EventHandler<EventHandlerExceptionEventArgs> ExceptionOccured;

        public void OnExceptionOccured(object sender, Exception exception)
        {
            ExceptionOccured?.Invoke(sender, new EventHandlerExceptionEventArgs(exception));
        }
    }

    public class EventHandlerExceptionEventArgs : EventArgs
    {
        public EventHandlerExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public static class SensorLog
    {
        /// <summary>Writes an error that a sensor met to the trace listeners.</summary>
        public static void ErrorLog(this SensorBase sensor, string source, Exception exception, string message)
        {
            Trace.TraceError("{0} {1}: {2}: {3}", sensor?.GetType().Name, source, message, exception);
        }
    }
}
