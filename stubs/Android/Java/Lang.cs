// Stands in for the Android platform (Mono.Android): Java.Lang, headless. See README.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Base of every platform object. The handle is a made-up number, non-zero until Dispose.</summary>
    public class Object : IJavaObject
    {
        static long s_LastHandle;
        static readonly ConcurrentDictionary<IntPtr, WeakReference<Object>> s_Live = new ConcurrentDictionary<IntPtr, WeakReference<Object>>();
        IntPtr m_Handle;
        bool m_Disposed;

        public Object()
        {
        }

        /// <summary>Non-zero while the object is alive; zero once disposed.</summary>
        public IntPtr Handle
        {
            get
            {
                if (m_Disposed)
                {
                    return IntPtr.Zero;
                }
                if (m_Handle == IntPtr.Zero)
                {
                    m_Handle = new IntPtr(Interlocked.Increment(ref s_LastHandle));
                    s_Live[m_Handle] = new WeakReference<Object>(this);
                }
                return m_Handle;
            }
        }

        /// <summary>A number handed to the platform as an object.</summary>
        public static implicit operator Object(int value)
        {
            // The int is wrapped in a Holder in this stub, unlike Mono.Android, where converting
            // an int to Java.Lang.Object gives a Java.Lang.Integer.
            return new Holder(value);
        }

        public Class Class
        {
            get { return Class.FromType(GetType()); }
        }

        /// <summary>
        /// The transfer argument is ignored. Only an object whose Handle was read and that is not
        /// yet disposed can be found. Any other handle gives null, unlike Mono.Android, which makes
        /// a new managed wrapper for a Java handle it has not seen.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return Find(handle) as T;
        }

        internal static Object Find(IntPtr handle)
        {
            WeakReference<Object> reference;
            Object target;
            if (handle != IntPtr.Zero && s_Live.TryGetValue(handle, out reference) && reference.TryGetTarget(out target))
            {
                return target;
            }
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_Handle != IntPtr.Zero)
            {
                WeakReference<Object> removed;
                s_Live.TryRemove(m_Handle, out removed);
            }
            m_Disposed = true;
        }
    }

    /// <summary>Wraps an app object handed to the platform; ObjectTypeHelper reads Instance.</summary>
    internal sealed class Holder : Object
    {
        internal Holder(object instance)
        {
            Instance = instance;
        }

        public object Instance { get; private set; }

        internal static Object Wrap(object instance)
        {
            return instance == null ? null : new Holder(instance);
        }

        internal static object Unwrap(Object value)
        {
            var holder = value as Holder;
            return holder != null ? holder.Instance : value;
        }

        public override string ToString()
        {
            return Instance.ToString();
        }
    }

    /// <summary>A class object; FromType keeps the .NET type so that the platform can create it.</summary>
    public sealed class Class : Object
    {
        Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; private set; }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }

        public override string ToString()
        {
            return "class " + Type.FullName;
        }
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string m_Value;

        public String(string value)
        {
            m_Value = value;
        }

        public override string ToString()
        {
            return m_Value;
        }
    }

    public interface IRunnable
    {
        void Run();
    }

    public class Thread : Object
    {
        public static void Sleep(long millis)
        {
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis));
        }
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable()
        {
        }

        internal Throwable(string message) : base(message)
        {
        }

        /// <summary>
        /// Handle is always zero and Dispose does nothing in this stub, unlike Mono.Android, where
        /// a Throwable wraps a Java exception with its own JNI handle.
        /// </summary>
        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }

        public void PrintStackTrace()
        {
            Console.Error.WriteLine(ToString());
        }

        public void Dispose()
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        internal Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        internal RuntimeException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException()
        {
        }

        internal IllegalStateException(string message) : base(message)
        {
        }
    }

    public class InterruptedException : Exception
    {
        public InterruptedException()
        {
        }
    }
}
