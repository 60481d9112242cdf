/*
 * Bridges errors and strings from the native total station library into managed code. The static
 * constructor creates three nested helper objects, and creating each one runs that class's static
 * constructor, which builds delegates and registers them with the native library through DllImport
 * entry points. When native code reports a failure through one of these delegates, a matching .NET
 * exception is parked in ExceptionState. The wrapper methods check HasPendingException after each
 * native call and throw what TakePendingException returns, and a pending exception that nobody
 * takes makes the next SetPendingException throw.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

internal partial class NativeBindings {
  /// <summary>
  /// The instances are created only to force each nested class's static constructor to run, which
  /// is what registers its callbacks with the native library.
  /// </summary>
  protected static ExceptionCallbacks2 ExceptionCallbacks;
  protected static StringCallbacks2 StringCallbacks;
  private static ObservationCallbacks observationCallbacks;

  /// <summary>
  /// The order here sets the order of registration: exception callbacks first, then the string
  /// callback, then the observation callbacks, which also link this module to the common module's
  /// exception helper.
  /// </summary>
  static NativeBindings() {
    ExceptionCallbacks = new ExceptionCallbacks2();
    StringCallbacks = new StringCallbacks2();
    observationCallbacks = new ObservationCallbacks();
  }

  protected class ExceptionCallbacks2 {
    /// <summary>
    /// The delegates are kept in static fields because the native side holds only function pointers
    /// to them; without a managed reference the garbage collector could reclaim a delegate, and a
    /// later native callback would then call into freed memory.
    /// </summary>
    private static ExceptionHandler applicationDelegate;
    private static ExceptionHandler arithmeticDelegate;
    private static ExceptionHandler divideByZeroDelegate;
    private static ExceptionHandler indexOutOfRangeDelegate;
    private static ExceptionHandler invalidCastDelegate;
    private static ExceptionHandler invalidOperationDelegate;
    private static ExceptionHandler ioDelegate;
    private static ExceptionHandler nullReferenceDelegate;
    private static ExceptionHandler outOfMemoryDelegate;
    private static ExceptionHandler overflowDelegate;
    private static ExceptionHandler systemExceptionDelegate;

    private static ArgumentExceptionHandler argumentDelegate;
    private static ArgumentExceptionHandler argumentNullDelegate;
    private static ArgumentExceptionHandler argumentOutOfRangeDelegate;

    [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint="SWIGRegisterExceptionCallbacks_BrimetoSsiTotalStation")]
    public static extern void RegisterExceptionCallbacks(ExceptionHandler applicationDelegate, ExceptionHandler arithmeticDelegate, ExceptionHandler divideByZeroDelegate, ExceptionHandler indexOutOfRangeDelegate, ExceptionHandler invalidCastDelegate, ExceptionHandler invalidOperationDelegate, ExceptionHandler ioDelegate, ExceptionHandler nullReferenceDelegate, ExceptionHandler outOfMemoryDelegate, ExceptionHandler overflowDelegate, ExceptionHandler systemExceptionDelegate);

    [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint="SWIGRegisterExceptionArgumentCallbacks_BrimetoSsiTotalStation")]
    public static extern void RegisterExceptionArgumentCallbacks(ArgumentExceptionHandler argumentDelegate, ArgumentExceptionHandler argumentNullDelegate, ArgumentExceptionHandler argumentOutOfRangeDelegate);

    /// <summary>
    /// Each setter takes any exception already pending and nests it as the new exception's
    /// InnerException, which also empties the slot so SetPendingException does not throw. For
    /// example, an overflow reported after an I/O error yields an OverflowException whose
    /// InnerException is the IOException.
    /// </summary>
    static void SetPendingApplicationException(string message) {
      ExceptionState.SetPendingException(new System.ApplicationException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingArithmeticException(string message) {
      ExceptionState.SetPendingException(new System.ArithmeticException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingDivideByZeroException(string message) {
      ExceptionState.SetPendingException(new System.DivideByZeroException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingIndexOutOfRangeException(string message) {
      ExceptionState.SetPendingException(new System.IndexOutOfRangeException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingInvalidCastException(string message) {
      ExceptionState.SetPendingException(new System.InvalidCastException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingInvalidOperationException(string message) {
      ExceptionState.SetPendingException(new System.InvalidOperationException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingIOException(string message) {
      ExceptionState.SetPendingException(new System.IO.IOException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingNullReferenceException(string message) {
      ExceptionState.SetPendingException(new System.NullReferenceException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingOutOfMemoryException(string message) {
      ExceptionState.SetPendingException(new System.OutOfMemoryException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingOverflowException(string message) {
      ExceptionState.SetPendingException(new System.OverflowException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingSystemException(string message) {
      ExceptionState.SetPendingException(new System.SystemException(message, ExceptionState.TakePendingException()));
    }

    static void SetPendingArgumentException(string message, string paramName) {
      ExceptionState.SetPendingException(new System.ArgumentException(message, paramName, ExceptionState.TakePendingException()));
    }

    /// <summary>
    /// ArgumentNullException has no constructor that takes a parameter name, a message and an inner
    /// exception together, so a pending exception is folded into the text instead: "value missing"
    /// with a pending Message of "read failed" becomes "value missing Inner Exception: read
    /// failed". Note that this constructor takes paramName first.
    /// </summary>
    static void SetPendingArgumentNullException(string message, string paramName) {
      Exception e = ExceptionState.TakePendingException();
      if (e != null) message = message + " Inner Exception: " + e.Message;
      ExceptionState.SetPendingException(new System.ArgumentNullException(paramName, message));
    }

    /// <summary>
    /// Uses the same folding into the message as above, for the same constructor limitation.
    /// </summary>
    static void SetPendingArgumentOutOfRangeException(string message, string paramName) {
      Exception e = ExceptionState.TakePendingException();
      if (e != null) message = message + " Inner Exception: " + e.Message;
      ExceptionState.SetPendingException(new System.ArgumentOutOfRangeException(paramName, message));
    }

    /// <summary>
    /// The first registration call passes the eleven single-message handlers in the fixed
    /// positional order the native entry point takes, and the second passes the three handlers that
    /// also carry a parameter name.
    /// </summary>
    static ExceptionCallbacks2() {
      applicationDelegate = new ExceptionHandler(SetPendingApplicationException);
      arithmeticDelegate = new ExceptionHandler(SetPendingArithmeticException);
      divideByZeroDelegate = new ExceptionHandler(SetPendingDivideByZeroException);
      indexOutOfRangeDelegate = new ExceptionHandler(SetPendingIndexOutOfRangeException);
      invalidCastDelegate = new ExceptionHandler(SetPendingInvalidCastException);
      invalidOperationDelegate = new ExceptionHandler(SetPendingInvalidOperationException);
      ioDelegate = new ExceptionHandler(SetPendingIOException);
      nullReferenceDelegate = new ExceptionHandler(SetPendingNullReferenceException);
      outOfMemoryDelegate = new ExceptionHandler(SetPendingOutOfMemoryException);
      overflowDelegate = new ExceptionHandler(SetPendingOverflowException);
      systemExceptionDelegate = new ExceptionHandler(SetPendingSystemException);
      argumentDelegate = new ArgumentExceptionHandler(SetPendingArgumentException);
      argumentNullDelegate = new ArgumentExceptionHandler(SetPendingArgumentNullException);
      argumentOutOfRangeDelegate = new ArgumentExceptionHandler(SetPendingArgumentOutOfRangeException);
      RegisterExceptionCallbacks(applicationDelegate, arithmeticDelegate, divideByZeroDelegate, indexOutOfRangeDelegate, invalidCastDelegate, invalidOperationDelegate, ioDelegate, nullReferenceDelegate, outOfMemoryDelegate, overflowDelegate, systemExceptionDelegate);
      RegisterExceptionArgumentCallbacks(argumentDelegate, argumentNullDelegate, argumentOutOfRangeDelegate);
    }

    public delegate void ExceptionHandler(string message);
    public delegate void ArgumentExceptionHandler(string message, string paramName);
  }

  /// <summary>
  /// Holds at most one pending exception per thread, because pendingException is thread-static,
  /// while numExceptionsPending is a single counter shared by all threads and changed only under a
  /// lock on typeof(NativeBindings).
  /// </summary>
  public class ExceptionState {
    [ThreadStatic]
    static Exception pendingException = null;
    static int numExceptionsPending = 0;

    /// <summary>
    /// Reads the shared counter first as a quick test, then confirms that this thread's own slot is
    /// set, so an exception pending on another thread does not make this return true.
    /// </summary>
    public static bool HasPendingException {
      get {
        bool pending = false;
        if (numExceptionsPending > 0)
          if (pendingException != null)
            pending = true;
        return pending;
      }
    }

    /// <summary>
    /// Refuses to overwrite: if this thread still holds an exception that was never taken, it
    /// throws an ApplicationException naming the earlier one, with the new one as its inner
    /// exception.
    /// </summary>
    public static void SetPendingException(Exception e) {
      if (pendingException != null)
        throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed and thus not thrown (" + pendingException.ToString() + ")", e);
      pendingException = e;
      lock(typeof(NativeBindings)) {
        numExceptionsPending++;
      }
    }

    /// <summary>
    /// Returns null when nothing is pending, which the setters rely on when passing the result as
    /// an inner exception. Otherwise it clears the slot and decrements the counter, so each
    /// exception is handed out only once.
    /// </summary>
    public static Exception TakePendingException() {
      Exception e = null;
      if (numExceptionsPending > 0) {
        if (pendingException != null) {
          e = pendingException;
          pendingException = null;
          lock(typeof(NativeBindings)) {
            numExceptionsPending--;
          }
        }
      }
      return e;
    }
  }

  protected class StringCallbacks2 {
    static StringHandler stringDelegate;

    [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint="SWIGRegisterStringCallback_BrimetoSsiTotalStation")]
    public static extern void RegisterStringCallback(StringHandler stringDelegate);

    /// <summary>
    /// By the time this runs, interop marshalling has already turned the native character data into
    /// a managed string, so the method only returns it.
    /// </summary>
    static string CreateString(string cString) {
      return cString;
    }

    static StringCallbacks2() {
      stringDelegate = new StringHandler(CreateString);
      RegisterStringCallback(stringDelegate);
    }

    public delegate string StringHandler(string message);
  }

/// <summary>
/// Sequential layout keeps the fields in declared order, a pointer followed by a 32-bit unsigned
/// size, so the struct matches a native pair laid out the same way.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct NativeBuffer {
  public IntPtr Pointer;
  public uint Size;
  public NativeBuffer(IntPtr in_array, uint in_size) {
  Pointer = in_array; Size = in_size;
  }
}

  private class ObservationCallbacks {
    static InvalidMeasurementHandler invalidMeasurementDelegate;
    static InvalidTrackingHandler invalidTrackingDelegate;
    static object invalidMeasurementExcepLockThis;

    [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint="SsiInvalidMeasurementExceptionRegisterCallback")]
    public static extern void RegisterInvalidMeasurementCallback(InvalidMeasurementHandler ssiCallback);

    [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint="SsiInvalidTrackingObservationsExceptionRegisterCallback")]
    public static extern void RegisterInvalidTrackingCallback(InvalidTrackingHandler ssiCallback);

    [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint="SetModuleTypeIdentifier_BrimetoSsiTotalStation")]
    public static extern void SetModuleTypeIdentifier(int Identifier);

    static void SetPendingInvalidMeasurement(bool isTiltOutOfRange, bool isStdDevNotReached, bool isWrongTargetDistance, bool multipleReflectiveObjectsDetected) {
      ExceptionState.SetPendingException(new Brimeto.Ssi.Interfaces.TotalStation.Observations.InvalidMeasurementException(null, isTiltOutOfRange, isStdDevNotReached, isWrongTargetDistance, multipleReflectiveObjectsDetected));
    }

    static void SetPendingInvalidTrackingObservations(bool isTiltOutOfRange, bool isWrongTargetDistance, bool isTargetLostOnMeasurement, bool multipleReflectiveObjectsDetected) {
      ExceptionState.SetPendingException(new Brimeto.Ssi.Interfaces.TotalStation.Observations.InvalidTrackingObservationsException(null, isTiltOutOfRange, isWrongTargetDistance, isTargetLostOnMeasurement, multipleReflectiveObjectsDetected));
    }

    /// <summary>
    /// Takes a fresh object's hash code as an integer identifier and gives it to the native
    /// library. It then registers ExceptionState.SetPendingException under the same number with the
    /// common module's exception helper, and finally registers the two observation callbacks. The
    /// four flags from each callback go into the new exception in the same order, with null as its
    /// first argument.
    /// </summary>
    static ObservationCallbacks() {
      invalidMeasurementDelegate = new InvalidMeasurementHandler(SetPendingInvalidMeasurement);
      invalidTrackingDelegate = new InvalidTrackingHandler(SetPendingInvalidTrackingObservations);
      invalidMeasurementExcepLockThis = new object();
      SetModuleTypeIdentifier(invalidMeasurementExcepLockThis.GetHashCode());
      Brimeto.Ssi.DriverProxy.Common.Wrapper.BrimetoSsiCommonPINVOKE.SsiExceptionHelper.AddExceptionSetter(invalidMeasurementExcepLockThis.GetHashCode(), new Brimeto.Ssi.DriverProxy.Common.Wrapper.BrimetoSsiCommonPINVOKE.SsiExceptionHelper.SsiExceptionSetDelegate(ExceptionState.SetPendingException));
      RegisterInvalidMeasurementCallback(invalidMeasurementDelegate);
      RegisterInvalidTrackingCallback(invalidTrackingDelegate);
    }

    /// <summary>
    /// These parameter lists must match the native callback signatures; the two handlers differ
    /// only in their second and third flags.
    /// </summary>
    public delegate void InvalidMeasurementHandler(bool isTiltOutOfRange, bool isStdDevNotReached, bool isWrongTargetDistance, bool multipleReflectiveObjectsDetected);
    public delegate void InvalidTrackingHandler(bool isTiltOutOfRange, bool isWrongTargetDistance, bool isTargetLostOnMeasurement, bool multipleReflectiveObjectsDetected);
  }
}

}
