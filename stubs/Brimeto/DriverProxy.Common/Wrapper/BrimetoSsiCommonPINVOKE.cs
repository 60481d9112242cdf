// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: the P/Invoke side of
// the common native library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects. Its entry
// points are in BrimetoSsiCommonPINVOKE.Entries.cs; each call fails as it would on a machine without that library.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper
{
    public partial class BrimetoSsiCommonPINVOKE
    {
        private const string NativeLibrary = "Brimeto.Ssi.CSWrapped.Common";

        /// <summary>
        /// The exception a native call left on this thread: a proxy method checks it after each call and throws it.
        /// </summary>
        public class SWIGPendingException
        {
            [ThreadStatic]
            private static Exception pendingException;

            private static int numExceptionsPending;

            public static bool Pending => numExceptionsPending > 0 && pendingException != null;

            public static void Set(Exception e)
            {
                if (pendingException != null)
                    throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed and thus not thrown (" + pendingException + ")", e);
                pendingException = e;
                lock (typeof(BrimetoSsiCommonPINVOKE))
                {
                    numExceptionsPending++;
                }
            }

            public static Exception Retrieve()
            {
                Exception e = null;
                if (numExceptionsPending > 0 && pendingException != null)
                {
                    e = pendingException;
                    pendingException = null;
                    lock (typeof(BrimetoSsiCommonPINVOKE))
                    {
                        numExceptionsPending--;
                    }
                }
                return e;
            }
        }

        /// <summary>
        /// Turns the SDK exceptions that native code reports into managed ones. Each wrapped module (total station,
        /// vision...) registers the setter of its own pending-exception store under the identifier it gave its
        /// native library; an exception tagged with that identifier goes to that store, any other to this module's.
        /// </summary>
        public static class SsiExceptionHelper
        {
            public delegate void SsiExceptionSetDelegate(Exception e);

            public delegate void SsiExceptionCallback(int moduleIdentifier, string message, int errorCode);

            private static readonly Dictionary<int, SsiExceptionSetDelegate> setters = new Dictionary<int, SsiExceptionSetDelegate>();

            // Kept in a static field: native code holds only a function pointer to it.
            private static readonly SsiExceptionCallback callback = SetPendingSsiException;

            static SsiExceptionHelper()
            {
                RegisterSsiExceptionCallback(callback);
            }

            [DllImport(NativeLibrary, EntryPoint = "SsiExceptionRegisterCallback_BrimetoSsiCommon")]
            private static extern void RegisterSsiExceptionCallback(SsiExceptionCallback callback);

            public static void AddExceptionSetter(int moduleIdentifier, SsiExceptionSetDelegate setter)
            {
                lock (setters)
                {
                    setters[moduleIdentifier] = setter;
                }
            }

            private static void SetPendingSsiException(int moduleIdentifier, string message, int errorCode)
            {
                SsiExceptionSetDelegate setter;
                lock (setters)
                {
                    if (!setters.TryGetValue(moduleIdentifier, out setter))
                        setter = SWIGPendingException.Set;
                }
                setter(new SsiException(message, errorCode));
            }
        }
    }
}
