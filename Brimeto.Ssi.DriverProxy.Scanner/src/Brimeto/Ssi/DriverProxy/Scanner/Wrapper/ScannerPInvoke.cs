// The scanner library's side of the native calls: the exception a native call reports is kept per thread until the
// proxy method that made the call takes and throws it (PendingException), as in the total station and vision proxies. The library
// (Brimeto.Ssi.CSWrapped.Scanner) is an instrument's driver and can't be had here; its entry points, declared as
// this assembly's proxies call them, are in ScannerPInvoke.Entries.cs.
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper
{
    internal partial class ScannerPInvoke
    {
        private static readonly ExceptionCallbacks exceptionCallbacks = new ExceptionCallbacks();

        public class PendingException
        {
            [ThreadStatic]
            private static Exception pendingException;

            private static int numExceptionsPending;

            public static bool HasPendingException => numExceptionsPending > 0 && pendingException != null;

            /// <summary>Only one exception may wait on a thread; a second one, with the first not taken, is a fault.</summary>
            public static void SetPendingException(Exception e)
            {
                if (pendingException != null)
                    throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed and thus not thrown (" + pendingException + ")", e);
                pendingException = e;
                lock (typeof(ScannerPInvoke))
                {
                    numExceptionsPending++;
                }
            }

            public static Exception TakePendingException()
            {
                Exception e = null;
                if (numExceptionsPending > 0 && pendingException != null)
                {
                    e = pendingException;
                    pendingException = null;
                    lock (typeof(ScannerPInvoke))
                    {
                        numExceptionsPending--;
                    }
                }
                return e;
            }
        }

        /// <summary>
        /// Gives the native library the setters it calls to report an error, and this module's identifier, under
        /// which the common library's SDK exceptions reach this module's pending exception.
        /// </summary>
        private class ExceptionCallbacks
        {
            public delegate void ExceptionHandler(string message);

            public delegate void ArgumentExceptionHandler(string message, string paramName);

            // Kept in static fields: native code holds only function pointers to them.
            private static readonly ExceptionHandler[] handlers =
            {
                m => Set(new ApplicationException(m, PendingException.TakePendingException())),
                m => Set(new ArithmeticException(m, PendingException.TakePendingException())),
                m => Set(new DivideByZeroException(m, PendingException.TakePendingException())),
                m => Set(new IndexOutOfRangeException(m, PendingException.TakePendingException())),
                m => Set(new InvalidCastException(m, PendingException.TakePendingException())),
                m => Set(new InvalidOperationException(m, PendingException.TakePendingException())),
                m => Set(new System.IO.IOException(m, PendingException.TakePendingException())),
                m => Set(new NullReferenceException(m, PendingException.TakePendingException())),
                m => Set(new OutOfMemoryException(m, PendingException.TakePendingException())),
                m => Set(new OverflowException(m, PendingException.TakePendingException())),
                m => Set(new SystemException(m, PendingException.TakePendingException())),
            };

            private static readonly ArgumentExceptionHandler[] argumentHandlers =
            {
                (m, p) => Set(new ArgumentException(m, p, PendingException.TakePendingException())),
                (m, p) => Set(new ArgumentNullException(p, m)),
                (m, p) => Set(new ArgumentOutOfRangeException(p, m)),
            };

            private static readonly object moduleHandle = new object();

            [DllImport("Brimeto.Ssi.CSWrapped.Scanner", EntryPoint = "SWIGRegisterExceptionCallbacks_BrimetoSsiScanner")]
            private static extern void RegisterExceptionCallbacks(ExceptionHandler applicationDelegate, ExceptionHandler arithmeticDelegate, ExceptionHandler divideByZeroDelegate, ExceptionHandler indexOutOfRangeDelegate, ExceptionHandler invalidCastDelegate, ExceptionHandler invalidOperationDelegate, ExceptionHandler ioDelegate, ExceptionHandler nullReferenceDelegate, ExceptionHandler outOfMemoryDelegate, ExceptionHandler overflowDelegate, ExceptionHandler systemExceptionDelegate);

            [DllImport("Brimeto.Ssi.CSWrapped.Scanner", EntryPoint = "SWIGRegisterExceptionArgumentCallbacks_BrimetoSsiScanner")]
            private static extern void RegisterExceptionArgumentCallbacks(ArgumentExceptionHandler argumentDelegate, ArgumentExceptionHandler argumentNullDelegate, ArgumentExceptionHandler argumentOutOfRangeDelegate);

            [DllImport("Brimeto.Ssi.CSWrapped.Scanner", EntryPoint = "SetModuleTypeIdentifier_BrimetoSsiScanner")]
            private static extern void SetModuleTypeIdentifier(int identifier);

            private static void Set(Exception e) => PendingException.SetPendingException(e);

            static ExceptionCallbacks()
            {
                RegisterExceptionCallbacks(handlers[0], handlers[1], handlers[2], handlers[3], handlers[4], handlers[5], handlers[6], handlers[7], handlers[8], handlers[9], handlers[10]);
                RegisterExceptionArgumentCallbacks(argumentHandlers[0], argumentHandlers[1], argumentHandlers[2]);
                SetModuleTypeIdentifier(moduleHandle.GetHashCode());
                Brimeto.Ssi.DriverProxy.Common.Wrapper.BrimetoSsiCommonPINVOKE.SsiExceptionHelper.AddExceptionSetter(moduleHandle.GetHashCode(), PendingException.SetPendingException);
            }
        }
    }
}
