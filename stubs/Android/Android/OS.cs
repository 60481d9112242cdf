// Stands in for the Android platform (Mono.Android): Android.OS, headless. See README.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Java.Lang;

namespace Android.OS
{
    /// <summary>
    /// A message queue run by one thread, the UI thread. The host program binds the main looper to
    /// its thread (Host.Start) and runs it (Host.Run); messages posted before that wait in the queue.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        sealed class Message
        {
            public long Due;
            public long Seq;
            public object Owner;
            public Action Action;
        }

        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static readonly Looper s_Main = new Looper();
        [ThreadStatic]
        static Looper t_Current;

        readonly object m_Lock = new object();
        readonly List<Message> m_Queue = new List<Message>();
        long m_LastSeq;

        Looper()
        {
        }

        public static Looper MainLooper
        {
            get { return s_Main; }
        }

        internal static Looper MyLooper()
        {
            return t_Current;
        }

        /// <summary>Milliseconds since start, the clock of every delayed message.</summary>
        internal static long Now
        {
            get { return s_Clock.ElapsedMilliseconds; }
        }

        internal System.Threading.Thread Thread { get; private set; }

        /// <summary>Counts the app's runs: Host.Exit ends one as the process dying would, and what its contexts ask for later is dropped.</summary>
        internal int Generation { get; private set; }

        internal bool IsCurrentThread
        {
            get { return Thread == System.Threading.Thread.CurrentThread; }
        }

        /// <summary>Raised on the looper's thread after each message, for the layout pass.</summary>
        internal event Action MessageDone;

        /// <summary>Makes the calling thread the UI thread, with a synchronization context that posts here.</summary>
        internal static void BindMainToCurrentThread()
        {
            s_Main.Thread = System.Threading.Thread.CurrentThread;
            t_Current = s_Main;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(s_Main));
        }

        internal void Enqueue(Action action, long delayMillis, object owner)
        {
            lock (m_Lock)
            {
                var message = new Message { Due = Now + System.Math.Max(0, delayMillis), Seq = ++m_LastSeq, Owner = owner, Action = action };
                int index = m_Queue.FindIndex(m => m.Due > message.Due);
                m_Queue.Insert(index < 0 ? m_Queue.Count : index, message);
                Monitor.PulseAll(m_Lock);
            }
        }

        internal void Remove(object owner)
        {
            lock (m_Lock)
            {
                m_Queue.RemoveAll(m => m.Owner == owner);
            }
        }

        internal void Clear()
        {
            lock (m_Lock)
            {
                m_Queue.Clear();
                Generation++;
            }
        }

        /// <summary>Runs due messages until the deadline or until stop returns true; false when the deadline came first.</summary>
        internal bool Run(long deadline, Func<bool> stop)
        {
            while (true)
            {
                if (stop != null && stop())
                {
                    return true;
                }
                Message next = null;
                lock (m_Lock)
                {
                    long now = Now;
                    if (m_Queue.Count > 0 && m_Queue[0].Due <= now)
                    {
                        next = m_Queue[0];
                        m_Queue.RemoveAt(0);
                    }
                    else if (now >= deadline)
                    {
                        return false;
                    }
                    else
                    {
                        long wait = deadline - now;
                        if (m_Queue.Count > 0)
                        {
                            wait = System.Math.Min(wait, m_Queue[0].Due - now);
                        }
                        if (stop != null)
                        {
                            // the condition may change on another thread without a message
                            wait = System.Math.Min(wait, 10);
                        }
                        Monitor.Wait(m_Lock, (int)System.Math.Max(1, wait));
                        continue;
                    }
                }
                next.Action();
                MessageDone?.Invoke();
            }
        }
    }

    sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper m_Looper;

        public LooperSynchronizationContext(Looper looper)
        {
            m_Looper = looper;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            m_Looper.Enqueue(() => d(state), 0, null);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (m_Looper.IsCurrentThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                m_Looper.Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0, null);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper m_Looper;

        /// <summary>Binds to the calling thread's looper, or to the main looper on any other thread.</summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper)
        {
        }

        public Handler(Looper looper)
        {
            m_Looper = looper;
        }

        public bool Post(Action action)
        {
            m_Looper.Enqueue(action, 0, this);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            m_Looper.Enqueue(action, delayMillis, this);
            return true;
        }

        public bool PostDelayed(IRunnable r, long delayMillis)
        {
            return PostDelayed(r.Run, delayMillis);
        }

        /// <summary>Drops every message of this handler (the token is always null in the app).</summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            m_Looper.Remove(this);
        }
    }

    public enum ParcelableWriteFlags
    {
        None = 0,
        ReturnValue = 1,
    }

    public interface IParcelable
    {
        int DescribeContents();

        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator
    {
        Java.Lang.Object CreateFromParcel(Parcel source);

        Java.Lang.Object[] NewArray(int size);
    }

    /// <summary>Values written in order and read back in the same order.</summary>
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> m_Values = new List<object>();
        int m_Read;

        internal Parcel()
        {
        }

        public void WriteInt(int val)
        {
            m_Values.Add(val);
        }

        public void WriteDouble(double val)
        {
            m_Values.Add(val);
        }

        public void WriteString(string val)
        {
            m_Values.Add(val);
        }

        public int ReadInt()
        {
            return m_Read < m_Values.Count ? (int)m_Values[m_Read++] : 0;
        }

        public double ReadDouble()
        {
            return m_Read < m_Values.Count ? (double)m_Values[m_Read++] : 0.0;
        }

        public string ReadString()
        {
            return m_Read < m_Values.Count ? (string)m_Values[m_Read++] : null;
        }
    }

    /// <summary>Keeps the values put into it, by key.</summary>
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        internal bool ContainsKey(string key)
        {
            return key != null && m_Values.ContainsKey(key);
        }

        internal object Get(string key)
        {
            object value;
            return key != null && m_Values.TryGetValue(key, out value) ? value : null;
        }

        internal void Put(string key, object value)
        {
            m_Values[key] = value;
        }

        public void PutParcelable(string key, IParcelable value)
        {
            Put(key, value);
        }

        public Java.Lang.Object GetParcelable(string key)
        {
            return Get(key) as Java.Lang.Object;
        }

        public void PutInt(string key, int value)
        {
            Put(key, value);
        }

        public int GetInt(string key)
        {
            object value = Get(key);
            return value is int ? (int)value : 0;
        }

        public void PutString(string key, string value)
        {
            Put(key, value);
        }

        public string GetString(string key)
        {
            return Get(key) as string;
        }
    }

    public enum BuildVersionCodes
    {
        N = 24,
        Q = 29,
    }

    public static class Build
    {
        /// <summary>What apps get on Android 10.</summary>
        public static string Serial
        {
            get { return "unknown"; }
        }

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt
            {
                get { return BuildVersionCodes.Q; }
            }
        }
    }

    public static class Environment
    {
        /// <summary>The folder the host program gives as external storage.</summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get { return new Java.IO.File(Android.App.Host.ExternalStorageDirectory); }
        }
    }

    public static class Process
    {
        public static int MyPid()
        {
            return System.Environment.ProcessId;
        }

        /// <summary>Killing the app's own process ends every activity and the UI queue; the host sees Host.HasExited.</summary>
        public static void KillProcess(int pid)
        {
            if (pid == MyPid())
            {
                Android.App.Host.Exit();
            }
        }
    }

    /// <summary>OnPreExecute on the calling thread, DoInBackground on a pool thread, OnPostExecute on the main looper.</summary>
    public abstract class AsyncTask : Java.Lang.Object
    {
        bool m_Executed;

        protected AsyncTask()
        {
        }

        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);

        protected virtual void OnPreExecute()
        {
        }

        protected virtual void OnPostExecute(Java.Lang.Object result)
        {
        }

        public AsyncTask Execute(params Java.Lang.Object[] @params)
        {
            if (m_Executed)
            {
                throw new IllegalStateException("Cannot execute task: the task has already been executed");
            }
            m_Executed = true;
            OnPreExecute();
            var handler = new Handler(Looper.MainLooper);
            Task.Run(() =>
            {
                Java.Lang.Object result = DoInBackground(@params);
                handler.Post(() => OnPostExecute(result));
            });
            return this;
        }
    }
}
