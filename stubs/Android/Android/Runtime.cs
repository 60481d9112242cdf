// Stands in for the Android platform (Mono.Android): Android.Runtime, headless. See README.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public struct JValue
    {
        public JValue(int value)
        {
            Value = value;
        }

        internal object Value { get; private set; }
    }

    /// <summary>
    /// Method calls by name: GetMethodID names a method of the class and CallObjectMethod calls the
    /// stand-in's member of that name (first letter upper case) on the object behind the handle.
    /// </summary>
    public static class JNIEnv
    {
        static readonly ConcurrentDictionary<IntPtr, string> s_Methods = new ConcurrentDictionary<IntPtr, string>();
        static long s_LastMethod;

        public static IntPtr GetMethodID(IntPtr jclass, string name, string signature)
        {
            var id = new IntPtr(Interlocked.Increment(ref s_LastMethod));
            s_Methods[id] = name;
            return id;
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
        {
            Java.Lang.Object target = Java.Lang.Object.Find(jobject);
            string name;
            if (target == null || !s_Methods.TryGetValue(jmethod, out name))
            {
                throw new Java.Lang.IllegalStateException("no such object or method");
            }
            string netName = char.ToUpperInvariant(name[0]) + name.Substring(1);
            var args = new object[parms.Length];
            for (int i = 0; i < parms.Length; i++)
            {
                args[i] = parms[i].Value;
            }
            MethodInfo method = target.GetType().GetMethod(netName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                throw new Java.Lang.IllegalStateException("no method " + name);
            }
            var result = method.Invoke(target, args) as Java.Lang.Object;
            return result == null ? IntPtr.Zero : result.Handle;
        }
    }

    /// <summary>Resource ids are the values of the app's Resource classes as compiled.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            return (TResult)instance;
        }
    }
}
