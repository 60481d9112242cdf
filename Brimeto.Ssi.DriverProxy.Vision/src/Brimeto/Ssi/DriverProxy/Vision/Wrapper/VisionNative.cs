/*
 * Binds the managed side to the native vision library and sets up the paths native code uses to
 * call back into managed code. When VisionNative is first touched, its static initializers create
 * one instance each of ExceptionCallbacks, StringCallbacks and ModuleRegistration. Each of those
 * nested classes then registers delegates or an identifier with native code from its own static
 * constructor. A native error arrives as a callback that parks a managed exception in
 * PendingExceptionHelper's per-thread slot, and wrapper code takes and throws it once the native
 * call has returned. The rest of the class is flat extern entry points: objects go in as
 * HandleRef, objects come back as IntPtr, and derived pointers are turned into base pointers
 * through the upcast functions.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// P/Invoke bindings for the native vision library. Every entry point names the library directly in
/// its DllImport attribute rather than through the NativeLibrary constant, so renaming the library
/// means changing each attribute as well.
/// </summary>
partial class VisionNative {

  /// <summary>
  /// Creating this instance is what forces the ExceptionCallbacks static constructor to run, so the
  /// native error callbacks are registered as part of VisionNative's own type initialization.
  /// Static field initializers run in textual order, so this registration always comes before the
  /// string callback and the module identifier declared below.
  /// </summary>
  protected static ExceptionCallbacks ExceptionRegistry = new ExceptionCallbacks();
  /// <summary>
  /// Constructing this instance runs the StringCallbacks static constructor, which hands the string
  /// delegate to native code. Because of where it is declared, this runs after the exception
  /// callbacks are registered and before ModuleRegistration.
  /// </summary>
  protected static StringCallbacks StringRegistry = new StringCallbacks();
  /// <summary>
  /// The file name of the native library that every DllImport in this class loads.
  /// </summary>
  private const string NativeLibrary = "Brimeto.Ssi.CSWrapped.Vision";
  /// <summary>
  /// This is the last of the three initializers. Constructing it runs the ModuleRegistration static
  /// constructor, which sends the module identifier to native code and links the common library's
  /// exception setter to PendingExceptionHelper. The common library can then route errors for this
  /// module into the same per-thread store that the callbacks above fill.
  /// </summary>
  private static ModuleRegistration moduleRegistration = new ModuleRegistration();

  /// <summary>
  /// An explicit static constructor makes the three initializers above run before the first call
  /// into this class; without it they would wait for a static field read that never comes.
  /// </summary>
  static VisionNative() {
  }

  /// <summary>
  /// Native code reports errors by calling one of these delegates instead of unwinding into managed
  /// code. Each callback only records a pending exception. The managed wrapper is expected to check
  /// and throw it after the native call returns.
  /// </summary>
  protected class ExceptionCallbacks {

    /// <summary>
    /// This is the signature native code calls for errors that carry only a message. The marshaller
    /// turns the native string argument into a managed string before the setter runs, so no setter
    /// ever handles a raw pointer.
    /// </summary>
    public delegate void ExceptionCallback(string message);
    /// <summary>
    /// This signature serves the argument exception family. Native code passes the message first
    /// and the parameter name second. The three argument setters below take their parameters in
    /// that same order, even where the .NET constructor they call wants the parameter name first.
    /// </summary>
    public delegate void ArgumentExceptionCallback(string message, string paramName);

    /// <summary>
    /// The delegates are held in static fields so they stay reachable for the life of the process.
    /// Native code keeps only function pointers to them, and if a delegate were collected those
    /// pointers would no longer be valid.
    /// </summary>
    static ExceptionCallback applicationDelegate = new ExceptionCallback(SetPendingApplicationException);
    /// <summary>
    /// Static field initializers run before the body of a static constructor, so every delegate
    /// field here already holds a delegate when ExceptionCallbacks() passes them to native code.
    /// Each field is bound to exactly one setter, and that binding fixes which .NET exception type
    /// native code raises through that slot.
    /// </summary>
    static ExceptionCallback arithmeticDelegate = new ExceptionCallback(SetPendingArithmeticException);
    /// <summary>
    /// This slot is the third argument of the registration call, right after the arithmetic slot.
    /// Keeping that position is what maps native division errors to DivideByZeroException rather
    /// than to a neighbouring type.
    /// </summary>
    static ExceptionCallback divideByZeroDelegate = new ExceptionCallback(SetPendingDivideByZeroException);
    static ExceptionCallback indexOutOfRangeDelegate = new ExceptionCallback(SetPendingIndexOutOfRangeException);
    static ExceptionCallback invalidCastDelegate = new ExceptionCallback(SetPendingInvalidCastException);
    static ExceptionCallback invalidOperationDelegate = new ExceptionCallback(SetPendingInvalidOperationException);
    /// <summary>
    /// The IO slot is the seventh argument of the registration call. It produces
    /// System.IO.IOException, the only type in this set that lives outside the System namespace.
    /// </summary>
    static ExceptionCallback ioDelegate = new ExceptionCallback(SetPendingIOException);
    static ExceptionCallback nullReferenceDelegate = new ExceptionCallback(SetPendingNullReferenceException);
    static ExceptionCallback outOfMemoryDelegate = new ExceptionCallback(SetPendingOutOfMemoryException);
    static ExceptionCallback overflowDelegate = new ExceptionCallback(SetPendingOverflowException);
    /// <summary>
    /// The catch-all slot is passed last in the registration call and yields a plain
    /// SystemException. A caller that catches only a more specific type will not intercept errors
    /// that native code reports through this slot.
    /// </summary>
    static ExceptionCallback systemExceptionDelegate = new ExceptionCallback(SetPendingSystemException);

    /// <summary>
    /// These delegates use the two-string callback type. That is why they cannot be passed to the
    /// eleven-parameter registration function and go through the three-parameter entry point
    /// instead.
    /// </summary>
    static ArgumentExceptionCallback argumentDelegate = new ArgumentExceptionCallback(SetPendingArgumentException);
    static ArgumentExceptionCallback argumentNullDelegate = new ArgumentExceptionCallback(SetPendingArgumentNullException);
    static ArgumentExceptionCallback argumentOutOfRangeDelegate = new ArgumentExceptionCallback(SetPendingArgumentOutOfRangeException);


    /// <summary>
    /// The extern signature must match the native function's parameter count and order. A mismatch
    /// is not caught when this code is compiled.
    /// </summary>
    [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="SWIGRegisterExceptionCallbacks_BrimetoSsiVision")]
    public static extern void SWIGRegisterExceptionCallbacks_BrimetoSsiVision(ExceptionCallback applicationDelegate,
      ExceptionCallback arithmeticDelegate, ExceptionCallback divideByZeroDelegate, 
      ExceptionCallback indexOutOfRangeDelegate, ExceptionCallback invalidCastDelegate,
      ExceptionCallback invalidOperationDelegate, ExceptionCallback ioDelegate,
      ExceptionCallback nullReferenceDelegate, ExceptionCallback outOfMemoryDelegate, 
      ExceptionCallback overflowDelegate, ExceptionCallback systemExceptionDelegate);

    /// <summary>
    /// This second registration entry point takes the three argument-family delegates in the order
    /// argument, null, out of range. The static constructor calls it right after the first
    /// registration, so both sets are in place before the constructor returns.
    /// </summary>
    [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="SWIGRegisterExceptionArgumentCallbacks_BrimetoSsiVision")]
    public static extern void SWIGRegisterExceptionArgumentCallbacks_BrimetoSsiVision(ArgumentExceptionCallback argumentDelegate,
      ArgumentExceptionCallback argumentNullDelegate, ArgumentExceptionCallback argumentOutOfRangeDelegate);

/// <summary>
/// Each setter first takes any exception already pending on this thread and wraps it as the inner
/// exception of the new one. This keeps SetPendingException from failing on an occupied slot and
/// preserves the earlier error in the chain.
/// </summary>
static void SetPendingApplicationException(string message) {
      // Worked trace with nothing pending: TakePendingException returns null, an
      // ApplicationException "x" with a null InnerException is stored, and the shared counter goes
      // from 0 to 1. With an earlier exception pending, the take drops the counter from 1 to 0 and
      // the set raises it back to 1, leaving the earlier exception as InnerException.
      PendingExceptionHelper.SetPendingException(new System.ApplicationException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingArithmeticException(string message) {
      // Trace: with an IndexOutOfRangeException already pending on this thread, calling this with
      // "m" first takes that exception, dropping the counter from 1 to 0. It then stores an
      // ArithmeticException "m" whose InnerException is the taken one, raising the counter back to
      // 1.
      PendingExceptionHelper.SetPendingException(new System.ArithmeticException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingDivideByZeroException(string message) {
      // The .NET type chosen here is DivideByZeroException, which derives from
      // ArithmeticException. A caller catching ArithmeticException therefore also receives errors
      // reported through this slot.
      PendingExceptionHelper.SetPendingException(new System.DivideByZeroException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingIndexOutOfRangeException(string message) {
      // This maps the native out-of-range error to IndexOutOfRangeException. It is a different
      // type from ArgumentOutOfRangeException, which only the argument-family setter further down
      // produces.
      PendingExceptionHelper.SetPendingException(new System.IndexOutOfRangeException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingInvalidCastException(string message) {
      PendingExceptionHelper.SetPendingException(new System.InvalidCastException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingInvalidOperationException(string message) {
      // InvalidOperationException is built with the same two-argument constructor, so the taken
      // exception, or null when none was pending, becomes its InnerException.
      PendingExceptionHelper.SetPendingException(new System.InvalidOperationException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingIOException(string message) {
      // IOException's (message, inner) constructor has the same shape as the others, so chaining
      // works here exactly as it does for the System types.
      PendingExceptionHelper.SetPendingException(new System.IO.IOException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingNullReferenceException(string message) {
      // A NullReferenceException built here is an ordinary object carrying the native message. It
      // is recorded, not thrown, and nothing reaches the caller until the wrapper takes it.
      PendingExceptionHelper.SetPendingException(new System.NullReferenceException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingOutOfMemoryException(string message) {
      // The OutOfMemoryException is likewise only constructed and stored. It reflects a report
      // from native code, not a managed allocation failure at this point.
      PendingExceptionHelper.SetPendingException(new System.OutOfMemoryException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingOverflowException(string message) {
      // The overflow setter uses the same inner-exception chaining, so two native reports in a row
      // on one thread end up as an OverflowException wrapping the earlier one.
      PendingExceptionHelper.SetPendingException(new System.OverflowException(message, PendingExceptionHelper.TakePendingException()));
    }
    static void SetPendingSystemException(string message) {
      // This stores a plain SystemException with the chained inner exception, for native errors
      // that were routed to the catch-all slot.
      PendingExceptionHelper.SetPendingException(new System.SystemException(message, PendingExceptionHelper.TakePendingException()));
    }

    /// <summary>
    /// Same chaining as the other setters, with the parameter name forwarded so the
    /// ArgumentException reports which argument native code rejected.
    /// </summary>
    static void SetPendingArgumentException(string message, string paramName) {
      // ArgumentException's constructor takes message, then parameter name, then inner exception,
      // which matches the callback's own order followed by the taken exception. When nothing was
      // pending, the inner exception is null.
      PendingExceptionHelper.SetPendingException(new System.ArgumentException(message, paramName, PendingExceptionHelper.TakePendingException()));
    }

    /// <summary>
    /// ArgumentNullException has no constructor that takes message, parameter name and inner
    /// exception together. The earlier exception is therefore folded into the message text rather
    /// than chained. For example, message "bad" with a pending exception whose message is "io"
    /// becomes "bad Inner Exception: io".
    /// </summary>
    static void SetPendingArgumentNullException(string message, string paramName) {
      // Taking the pending exception first empties this thread's slot. The SetPendingException
      // call below therefore cannot hit an occupied slot, even though nothing is chained as an
      // inner exception.
      System.Exception e = PendingExceptionHelper.TakePendingException();
      if (e != null) message = message + " Inner Exception: " + e.Message;
      // The constructor order is reversed here: ArgumentNullException takes the parameter name
      // first and the message second, the opposite of the callback. Only the earlier exception's
      // Message survives the folding, and its type and stack trace are dropped.
      PendingExceptionHelper.SetPendingException(new System.ArgumentNullException(paramName, message));

    }

    /// <summary>
    /// Same text folding as the ArgumentNullException setter, for the same constructor limitation
    /// of ArgumentOutOfRangeException.
    /// </summary>
    static void SetPendingArgumentOutOfRangeException(string message, string paramName) {
      // This is the same first step as in the null setter. Clearing the slot before setting keeps
      // the one-exception-per-thread rule from throwing.
      System.Exception e = PendingExceptionHelper.TakePendingException();
      // Folding happens only when an exception was pending. Otherwise the native message is used
      // unchanged.
      if (e != null) message = message + " Inner Exception: " + e.Message;
      // ArgumentOutOfRangeException(paramName, message) also puts the parameter name first.
      // Example: with message "idx", paramName "i" and nothing pending, the stored exception has
      // ParamName "i" and was built from message "idx" with no text folded in.
      PendingExceptionHelper.SetPendingException(new System.ArgumentOutOfRangeException(paramName, message));
    }

    /// <summary>
    /// The static constructor hands every delegate to native code once, the first time the class is
    /// used. Native errors raised before that point have no managed callback to reach.
    /// </summary>
    static ExceptionCallbacks() {
      // The order of the arguments must match the native registration function's parameter list
      // exactly, because parameters are bound by position, not by name. Swapping two arguments
      // would make native code raise the wrong exception type.
      SWIGRegisterExceptionCallbacks_BrimetoSsiVision(applicationDelegate, arithmeticDelegate, 
        divideByZeroDelegate, indexOutOfRangeDelegate, invalidCastDelegate, invalidOperationDelegate,
        ioDelegate, nullReferenceDelegate, outOfMemoryDelegate, 
        overflowDelegate, systemExceptionDelegate);

      // Argument exceptions are registered through a separate entry point because their callbacks
      // take a second string, the parameter name.
      SWIGRegisterExceptionArgumentCallbacks_BrimetoSsiVision(argumentDelegate, argumentNullDelegate, 
        argumentOutOfRangeDelegate);
    }
  }

  /// <summary>
  /// Lets native code create managed strings by calling back into managed code. The marshaller
  /// converts the C string on entry, so CreateString only has to return the managed string it
  /// receives.
  /// </summary>
  protected class StringCallbacks {

    /// <summary>
    /// Native code calls this delegate with a native string and gets back the managed string it
    /// returns. The marshaller handles both directions, so the delegate body does no conversion of
    /// its own.
    /// </summary>
    public delegate string SWIGStringDelegate(string message);
    /// <summary>
    /// Held in a static field for the same reason as the exception delegates. Native code keeps the
    /// function pointer after registration, so the delegate must stay alive.
    /// </summary>
    static SWIGStringDelegate stringDelegate = new SWIGStringDelegate(CreateString);

    /// <summary>
    /// This is the registration entry point for the single string delegate. It is called only from
    /// the StringCallbacks static constructor.
    /// </summary>
    [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="SWIGRegisterStringCallback_BrimetoSsiVision")]
    public static extern void SWIGRegisterStringCallback_BrimetoSsiVision(SWIGStringDelegate stringDelegate);

    /// <summary>
    /// An identity function: whatever the marshaller produced from the native argument, including
    /// null, is returned unchanged.
    /// </summary>
    static string CreateString(string cString) {
      return cString;
    }

    /// <summary>
    /// Registration happens once, when the class is first used. Native string returns depend on
    /// this callback having been registered before they are made.
    /// </summary>
    static StringCallbacks() {
      // This runs once per process, on whichever thread first touches StringCallbacks.
      // VisionNative's StringRegistry initializer does that during VisionNative's own type
      // initialization.
      SWIGRegisterStringCallback_BrimetoSsiVision(stringDelegate);
    }
  }

  /// <summary>
  /// Holds exceptions raised by native code until the managed wrapper returns from the native call
  /// and can rethrow them. Each thread has at most one pending exception, and setting a second one
  /// before the first is taken throws.
  /// </summary>
  public class PendingExceptionHelper {
    /// <summary>
    /// A ThreadStatic field's initializer runs only on the thread that initializes the type, and
    /// every other thread starts with the default value. Because the initializer here is null,
    /// every thread starts with an empty slot either way.
    /// </summary>
    [ThreadStatic]
    private static System.Exception pendingException = null;
    /// <summary>
    /// This counts pending exceptions across all threads together. It lets TakePendingException
    /// skip the per-thread slot when no thread has anything pending, but it says nothing about
    /// which thread holds an exception.
    /// </summary>
    private static int numExceptionsPending = 0;

    /// <summary>
    /// True only when the shared counter is above zero and this thread's own slot holds an
    /// exception. The counter alone cannot tell which thread the pending exception belongs to.
    /// </summary>
    public static bool HasPendingException {
      // Example: another thread has an exception pending, so the counter is 1, but this thread's
      // slot is null. The getter returns false because the second check fails.
      get {
        bool pending = false;
        if (numExceptionsPending > 0)
          if (pendingException != null)
            pending = true;
        return pending;
      } 
    } 

    /// <summary>
    /// Throws instead of overwriting when an exception is already pending on this thread, so one
    /// native error can never silently replace another. The new exception becomes the inner
    /// exception of the thrown one, so both are kept.
    /// </summary>
    public static void SetPendingException(System.Exception e) {
      // When this throws, the assignment below never runs. The old exception stays in the slot and
      // the counter is unchanged, while the new exception travels only as the inner exception of
      // the thrown ApplicationException. That exception's message embeds the old exception's
      // ToString text.
      if (pendingException != null)
        throw new System.ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed " +
                                              "and thus not thrown (" + pendingException.ToString() + ")", e);
      // The exception is stored per thread because the field is ThreadStatic. Only the thread that
      // made the failing native call can take it back.
      pendingException = e;
      // The counter is shared by all threads, unlike the thread-static slot, so changes to it are
      // made under a lock on the VisionNative type.
      lock(typeof(VisionNative)) {
        // The counter is incremented only after the slot has been filled, so a set that threw
        // above never adds to the count.
        numExceptionsPending++;
      }
    }

    /// <summary>
    /// Returns this thread's pending exception and clears it, or null when none is pending. The
    /// counter is decremented only when an exception is actually removed, so repeated calls with
    /// nothing pending leave it unchanged.
    /// </summary>
    public static System.Exception TakePendingException() {
      // Starts as null, so a call with nothing pending returns null. The setters pass that null on
      // as the inner exception of whatever they create.
      System.Exception e = null;
      // Checking the shared counter first is a cheap early exit. When it is zero, no thread has a
      // pending exception and the thread-static slot is not read.
      if (numExceptionsPending > 0) {
        // The counter can be above zero because of some other thread, so only this thread's own
        // slot decides whether anything is taken.
        if (pendingException != null) {
          e = pendingException;
          // Clearing the slot leaves it ready for the next SetPendingException on this thread, and
          // a second call right after this one returns null.
          pendingException = null;
          lock(typeof(VisionNative)) {
            // The decrement mirrors the increment in SetPendingException and locks the same
            // object. Concurrent set and take calls on different threads therefore do not lose
            // updates to the shared counter.
            numExceptionsPending--;
          }
        }
      }
      // The caller now holds the only reference the helper had. The exception is out of the slot,
      // so from here it is either thrown, chained into another exception, or dropped by the
      // caller.
      return e;
    }
  }

  /// <summary>
  /// Gives this module a native type identifier and connects the common library's exception setter
  /// to this module's pending-exception store.
  /// </summary>
  private class ModuleRegistration {
    /// <summary>
    /// A private object whose hash code serves as the module identifier. The same object is used
    /// for both calls below, so native code and the common exception helper receive the same
    /// number.
    /// </summary>
    private static object moduleHandle = new object();

    /// <summary>
    /// This is the native side of the module identifier. It takes an int, the same type that
    /// GetHashCode returns, so the value passes through without conversion.
    /// </summary>
    [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="SetModuleTypeIdentifier_BrimetoSsiVision")]
    public static extern void SetModuleTypeIdentifier_BrimetoSsiVision(int Identifier);

    /// <summary>
    /// Runs on the first use of ModuleRegistration, which is the moduleRegistration initializer in
    /// VisionNative. Because of declaration order, that is after the exception and string callbacks
    /// are registered.
    /// </summary>
    static ModuleRegistration() {
      // The identifier is passed to native code first and then registered with the common helper.
      // Both steps must use the same value, or exceptions raised under that identifier would not
      // reach this module's pending store.
      SetModuleTypeIdentifier_BrimetoSsiVision(moduleHandle.GetHashCode());
      // Exceptions that the common library raises for this identifier are sent to this module's
      // SetPendingException. They then follow the same rule of at most one pending exception per
      // thread.
      Brimeto.Ssi.DriverProxy.Common.Wrapper.BrimetoSsiCommonPINVOKE.SsiExceptionHelper.AddExceptionSetter(moduleHandle.GetHashCode(), new Brimeto.Ssi.DriverProxy.Common.Wrapper.BrimetoSsiCommonPINVOKE.SsiExceptionHelper.SsiExceptionSetDelegate(PendingExceptionHelper.SetPendingException));
    }
  }

  /// <summary>
  /// Sequential layout keeps the fields in declaration order, a pointer followed by a 32-bit
  /// unsigned size, so the struct matches what native code expects when it is passed by value.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct ArrayHandle {  
      /// <summary>
      /// The pointer field is pointer-sized, so the struct's layout depends on the process. In a
      /// 64-bit process it takes 8 bytes, the 4-byte Size follows, and padding brings the struct to
      /// 16 bytes. In a 32-bit process each field takes 4 bytes.
      /// </summary>
      public System.IntPtr ArrayPointer;
      /// <summary>
      /// Size is a count supplied by the caller and is not checked here against the memory the
      /// pointer refers to. The caller must make sure the buffer really holds that many elements.
      /// </summary>
      public uint Size;         

     /// <summary>
     /// Stores the pointer and size unchanged. A zero pointer or a zero size is passed to native
     /// code as given.
     /// </summary>
     public ArrayHandle(System.IntPtr in_array, uint in_size) {
        // The struct is passed to native functions by value, so native code works on a copy. A
        // change native code makes to these fields is never seen by the managed caller.
        ArrayPointer = in_array;
        // The uint type keeps Size non-negative. A managed int length has to be cast to it, and a
        // negative int would wrap to a huge count: -1 becomes 4294967295.
        Size = in_size;
      }
    }
  /// <summary>
  /// Functions named with delete_ free the native object behind the handle. Each must be called at
  /// most once per object, and the handle must not be used afterwards.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterProxy")]
  public static extern void CSharp_delete_ICaptureParameterProxy(HandleRef jarg1); 

  /// <summary>
  /// HandleRef keeps the managed wrapper reachable until the native call returns, so the object
  /// cannot be finalized and freed while the call is still running.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getType")]
  public static extern int CSharp_ICaptureParameterProxy_getType(HandleRef jarg1);

  /// <summary>
  /// Functions that return IntPtr give back raw native pointers. Whether the caller owns the object
  /// and must delete it depends on the native function, and the pointer is zero when there is no
  /// object.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterBrightness")]
  public static extern System.IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterBrightness(HandleRef jarg1);

  /// <summary>
  /// This belongs to a family of accessors that each take the same generic parameter handle and
  /// return a pointer for one specific parameter kind. The managed side has no way to check which
  /// kind the native object really is and relies on native code for that.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterFrame")]
  public static extern System.IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterFrame(HandleRef jarg1);

  /// <summary>
  /// The managed name drops the CSharp_ prefix that the EntryPoint keeps. Callers use the managed
  /// name, and only the EntryPoint string selects the native symbol, so the two can differ as they
  /// do here.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterFrameRateMaximum")]
  public static extern System.IntPtr ICaptureParameterProxy_getCaptureParameterFrameRateMaximum(HandleRef jarg1);

  /// <summary>
  /// This extern is also named without the prefix. The same rule holds for every extern below whose
  /// managed name and EntryPoint differ: the EntryPoint alone decides what is bound.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterPanoramaOverlap")]
  public static extern System.IntPtr ICaptureParameterProxy_getCaptureParameterPanoramaOverlap(HandleRef jarg1);

  /// <summary>
  /// The image format accessor keeps the full prefix in its managed name and returns a raw pointer
  /// like its siblings.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterImageFormat")]
  public static extern System.IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterImageFormat(HandleRef jarg1);

  /// <summary>
  /// The managed name lacks the prefix, while the native symbol comes from the EntryPoint string.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterImageResolution")]
  public static extern System.IntPtr ICaptureParameterProxy_getCaptureParameterImageResolution(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterOpticalZoom")]
  public static extern System.IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterOpticalZoom(HandleRef jarg1);

  /// <summary>
  /// The sharpness accessor returns a pointer for the sharpness parameter kind from the same
  /// generic handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterSharpness")]
  public static extern System.IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterSharpness(HandleRef jarg1);

  /// <summary>
  /// The managed name differs from the EntryPoint. As with the others, the native symbol is taken
  /// only from the EntryPoint.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterVideoQuality")]
  public static extern System.IntPtr ICaptureParameterProxy_getCaptureParameterVideoQuality(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterVideoDigitalZoom")]
  public static extern System.IntPtr ICaptureParameterProxy_getCaptureParameterVideoDigitalZoom(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterVideoResolution")]
  public static extern System.IntPtr ICaptureParameterProxy_getCaptureParameterVideoResolution(HandleRef jarg1);

  /// <summary>
  /// This is the last of the per-kind accessors. It returns a pointer that the caller wraps as a
  /// white balance parameter.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterProxy_getCaptureParameterWhiteBalance")]
  public static extern System.IntPtr ICaptureParameterProxy_getCaptureParameterWhiteBalance(HandleRef jarg1);

  /// <summary>
  /// Separate delete functions exist for the panoramic, image and video parameter kinds as well as
  /// for the base ICaptureParameterProxy. Each takes a handle of its own kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IPanoramicCaptureParameterProxy")]
  public static extern void CSharp_delete_IPanoramicCaptureParameterProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImageCaptureParameterProxy")]
  public static extern void CSharp_delete_IImageCaptureParameterProxy(HandleRef jarg1); 

  /// <summary>
  /// This deletes a video parameter object. It takes a HandleRef like every delete function in this
  /// class.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IVideoCaptureParameterProxy")]
  public static extern void CSharp_delete_IVideoCaptureParameterProxy(HandleRef jarg1); 

  /// <summary>
  /// The vector size functions return unsigned counts. Valid indexes for the matching getitem
  /// functions run from 0 up to one less than the size, so an empty vector has no valid index.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_StringVectorVision_size")]
  public static extern uint CSharp_StringVectorVision_size(HandleRef jarg1);

  /// <summary>
  /// The marshaller converts the returned native string into a managed string.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_StringVectorVision_getitem")]
  public static extern string CSharp_StringVectorVision_getitem(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Creates an empty native string vector and takes no arguments. The returned pointer is the only
  /// reference managed code has to the new object until it is wrapped, and
  /// CSharp_delete_StringVectorVision is the delete entry point for the same type.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_StringVectorVision")]
  public static extern System.IntPtr CSharp_new_StringVectorVision();

  /// <summary>
  /// This is the delete entry point for string vectors created by the function above.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_StringVectorVision")]
  public static extern void CSharp_delete_StringVectorVision(HandleRef jarg1);

  /// <summary>
  /// The integer-valued vectors that follow share one shape: an unsigned size, a getitem that takes
  /// a signed int index, and no-argument new plus delete.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_CaptureParameterTypeVector_size")]
  public static extern uint CSharp_CaptureParameterTypeVector_size(HandleRef jarg1);

  /// <summary>
  /// The element comes back as a plain int, and which named value it stands for is up to the
  /// caller. The index is signed while the size is unsigned, so a size above int.MaxValue could not
  /// be fully indexed.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_CaptureParameterTypeVector_getitem")]
  public static extern int CSharp_CaptureParameterTypeVector_getitem(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Creates an empty native vector of capture parameter type codes. It takes no arguments.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_CaptureParameterTypeVector")]
  public static extern System.IntPtr CSharp_new_CaptureParameterTypeVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_CaptureParameterTypeVector")]
  public static extern void CSharp_delete_CaptureParameterTypeVector(HandleRef jarg1);

  /// <summary>
  /// Frame rates come back one per index as int values.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_FrameRateVector_size")]
  public static extern uint CSharp_FrameRateVector_size(HandleRef jarg1);

  /// <summary>
  /// Reads one frame rate by signed index. The size function above bounds the valid indexes.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_FrameRateVector_getitem")]
  public static extern int CSharp_FrameRateVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_FrameRateVector")]
  public static extern System.IntPtr CSharp_new_FrameRateVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_FrameRateVector")]
  public static extern void CSharp_delete_FrameRateVector(HandleRef jarg1);

  /// <summary>
  /// Frame type codes use the same size and getitem pattern, with int elements.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_FrameTypeVector_size")]
  public static extern uint CSharp_FrameTypeVector_size(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_FrameTypeVector_getitem")]
  public static extern int CSharp_FrameTypeVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_FrameTypeVector")]
  public static extern System.IntPtr CSharp_new_FrameTypeVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_FrameTypeVector")]
  public static extern void CSharp_delete_FrameTypeVector(HandleRef jarg1);

  /// <summary>
  /// White balance type codes use the same pattern, with int elements.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_WhiteBalanceTypeVector_size")]
  public static extern uint CSharp_WhiteBalanceTypeVector_size(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_WhiteBalanceTypeVector_getitem")]
  public static extern int CSharp_WhiteBalanceTypeVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_WhiteBalanceTypeVector")]
  public static extern System.IntPtr CSharp_new_WhiteBalanceTypeVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_WhiteBalanceTypeVector")]
  public static extern void CSharp_delete_WhiteBalanceTypeVector(HandleRef jarg1);

  /// <summary>
  /// Camera information entries are also returned as int values rather than as pointers.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_CameraInformationVector_size")]
  public static extern uint CSharp_CameraInformationVector_size(HandleRef jarg1);

  /// <summary>
  /// Reads one camera information value by index. Like the other int vectors, it returns a value,
  /// not an object pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_CameraInformationVector_getitem")]
  public static extern int CSharp_CameraInformationVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_CameraInformationVector")]
  public static extern System.IntPtr CSharp_new_CameraInformationVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_CameraInformationVector")]
  public static extern void CSharp_delete_CameraInformationVector(HandleRef jarg1);

  /// <summary>
  /// The object-valued vectors that follow have the same size function but a different getitem.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureParameterVector_size")]
  public static extern uint CSharp_IImageCaptureParameterVector_size(HandleRef jarg1);

  /// <summary>
  /// Unlike the int vectors, this getitem returns a native pointer to an element object rather than
  /// a value.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureParameterVector_getitem")]
  public static extern System.IntPtr CSharp_IImageCaptureParameterVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IImageCaptureParameterVector")]
  public static extern System.IntPtr CSharp_new_IImageCaptureParameterVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImageCaptureParameterVector")]
  public static extern void CSharp_delete_IImageCaptureParameterVector(HandleRef jarg1);

  /// <summary>
  /// The image format type codes are another int-valued vector.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImageFormatTypeVector_size")]
  public static extern uint CSharp_ImageFormatTypeVector_size(HandleRef jarg1);

  /// <summary>
  /// Reads one image format type code by index.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImageFormatTypeVector_getitem")]
  public static extern int CSharp_ImageFormatTypeVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ImageFormatTypeVector")]
  public static extern System.IntPtr CSharp_new_ImageFormatTypeVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ImageFormatTypeVector")]
  public static extern void CSharp_delete_ImageFormatTypeVector(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramicCaptureParameterVector_size")]
  public static extern uint CSharp_IPanoramicCaptureParameterVector_size(HandleRef jarg1);

  /// <summary>
  /// Panoramic parameter elements come back as native pointers, like the image parameter elements
  /// above.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramicCaptureParameterVector_getitem")]
  public static extern System.IntPtr CSharp_IPanoramicCaptureParameterVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IPanoramicCaptureParameterVector")]
  public static extern System.IntPtr CSharp_new_IPanoramicCaptureParameterVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IPanoramicCaptureParameterVector")]
  public static extern void CSharp_delete_IPanoramicCaptureParameterVector(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IVideoCaptureParameterVector_size")]
  public static extern uint CSharp_IVideoCaptureParameterVector_size(HandleRef jarg1);

  /// <summary>
  /// Video parameter elements come back as native pointers.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IVideoCaptureParameterVector_getitem")]
  public static extern System.IntPtr CSharp_IVideoCaptureParameterVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IVideoCaptureParameterVector")]
  public static extern System.IntPtr CSharp_new_IVideoCaptureParameterVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IVideoCaptureParameterVector")]
  public static extern void CSharp_delete_IVideoCaptureParameterVector(HandleRef jarg1);

  /// <summary>
  /// Resolutions are stored as int values, one per index.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ResolutionVector_size")]
  public static extern uint CSharp_ResolutionVector_size(HandleRef jarg1);

  /// <summary>
  /// Reads one resolution value by index. It is an int, so the caller has to interpret it.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ResolutionVector_getitem")]
  public static extern int CSharp_ResolutionVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ResolutionVector")]
  public static extern System.IntPtr CSharp_new_ResolutionVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ResolutionVector")]
  public static extern void CSharp_delete_ResolutionVector(HandleRef jarg1);

  /// <summary>
  /// Imaging property type codes are another int-valued vector.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImagingPropertyTypeVector_size")]
  public static extern uint CSharp_ImagingPropertyTypeVector_size(HandleRef jarg1);

  /// <summary>
  /// Reads one imaging property type code by index.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImagingPropertyTypeVector_getitem")]
  public static extern int CSharp_ImagingPropertyTypeVector_getitem(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ImagingPropertyTypeVector")]
  public static extern System.IntPtr CSharp_new_ImagingPropertyTypeVector();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ImagingPropertyTypeVector")]
  public static extern void CSharp_delete_ImagingPropertyTypeVector(HandleRef jarg1);

  /// <summary>
  /// The ICaptureParameterVector functions mirror List operations on a native vector. Index and
  /// count arguments are checked by native code, and errors come back through the pending-exception
  /// mechanism.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Clear")]
  public static extern void CSharp_ICaptureParameterVector_Clear(HandleRef jarg1); 

  /// <summary>
  /// Add takes two handles, the vector and the item. Because the item is also a HandleRef, its
  /// wrapper stays reachable for the duration of the call as well.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Add")]
  public static extern void CSharp_ICaptureParameterVector_Add(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The size is unsigned here too, while the index arguments to getitem, Insert and RemoveAt are
  /// signed ints.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_size")]
  public static extern uint CSharp_ICaptureParameterVector_size(HandleRef jarg1);

  /// <summary>
  /// Capacity is reported as a uint, separately from size. reserve below takes the same unsigned
  /// type.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_capacity")]
  public static extern uint CSharp_ICaptureParameterVector_capacity(HandleRef jarg1);

  /// <summary>
  /// reserve takes a uint, so a managed int count must not be cast blindly: -1 would arrive as
  /// 4294967295.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_reserve")]
  public static extern void CSharp_ICaptureParameterVector_reserve(HandleRef jarg1, uint jarg2); 

  /// <summary>
  /// The three constructors are overloads numbered by suffix: no arguments, a copy of another
  /// vector, and an integer argument.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ICaptureParameterVector__SWIG_0")]
  public static extern System.IntPtr CSharp_new_ICaptureParameterVector__SWIG_0();

  /// <summary>
  /// The source vector is passed as HandleRef, so its wrapper stays alive while native code reads
  /// it.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ICaptureParameterVector__SWIG_1")]
  public static extern System.IntPtr CSharp_new_ICaptureParameterVector__SWIG_1(HandleRef jarg1); 

  /// <summary>
  /// This overload passes its single int as given. What that int means is decided by the native
  /// constructor.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ICaptureParameterVector__SWIG_2")]
  public static extern System.IntPtr CSharp_new_ICaptureParameterVector__SWIG_2(int jarg1);

  /// <summary>
  /// getitemcopy and getitem are two separate entry points for reading an element by index, and
  /// both return a native pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_getitemcopy")]
  public static extern System.IntPtr CSharp_ICaptureParameterVector_getitemcopy(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes the vector handle and a signed index and returns a pointer, like getitemcopy above.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_getitem")]
  public static extern System.IntPtr CSharp_ICaptureParameterVector_getitem(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Argument order is vector, index, item, the same order Insert uses below.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_setitem")]
  public static extern void CSharp_ICaptureParameterVector_setitem(HandleRef jarg1, int jarg2, HandleRef jarg3); 

  /// <summary>
  /// The second argument is a vector handle, not a managed collection, so the items to add must
  /// already be in a native vector.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_AddRange")]
  public static extern void CSharp_ICaptureParameterVector_AddRange(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// Takes a start index and a count and returns a new native vector.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_GetRange")]
  public static extern System.IntPtr CSharp_ICaptureParameterVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Insert places a single item handle at an index, while InsertRange below takes a vector handle
  /// in the same position.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Insert")]
  public static extern void CSharp_ICaptureParameterVector_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3); 

  /// <summary>
  /// Takes the target vector, an index and a source vector handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_InsertRange")]
  public static extern void CSharp_ICaptureParameterVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3); 

  /// <summary>
  /// Removes by signed index alone. No item handle is involved.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_RemoveAt")]
  public static extern void CSharp_ICaptureParameterVector_RemoveAt(HandleRef jarg1, int jarg2); 

  /// <summary>
  /// Takes an index and then a count, the same order GetRange uses.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_RemoveRange")]
  public static extern void CSharp_ICaptureParameterVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3); 

  /// <summary>
  /// Takes an item handle and a count and returns a new native vector.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Repeat")]
  public static extern System.IntPtr CSharp_ICaptureParameterVector_Repeat(HandleRef jarg1, int jarg2);

  /// <summary>
  /// This overload takes only the vector handle, so the whole vector is reversed.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Reverse__SWIG_0")]
  public static extern void CSharp_ICaptureParameterVector_Reverse__SWIG_0(HandleRef jarg1); 

  /// <summary>
  /// The overload with two integers takes an index and a count, so only that range is reversed.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Reverse__SWIG_1")]
  public static extern void CSharp_ICaptureParameterVector_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3); 

  /// <summary>
  /// Takes an index and a source vector handle. Index checks happen in native code, as for the
  /// other range functions.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_SetRange")]
  public static extern void CSharp_ICaptureParameterVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3); 

  /// <summary>
  /// Contains, IndexOf, LastIndexOf and Remove compare elements in native code, so matching follows
  /// the native comparison rather than managed Equals.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Contains")]
  public static extern bool CSharp_ICaptureParameterVector_Contains(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// IndexOf and LastIndexOf return signed ints, unlike the unsigned size.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_IndexOf")]
  public static extern int CSharp_ICaptureParameterVector_IndexOf(HandleRef jarg1, HandleRef jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_LastIndexOf")]
  public static extern int CSharp_ICaptureParameterVector_LastIndexOf(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The bool return is marshalled by default as a 4-byte value, and any nonzero result is read as
  /// true.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVector_Remove")]
  public static extern bool CSharp_ICaptureParameterVector_Remove(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// This deletes the ICaptureParameterVector itself, through the vector handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterVector")]
  public static extern void CSharp_delete_ICaptureParameterVector(HandleRef jarg1); 

  /// <summary>
  /// Creates an event object from an int state value. getState below reads an int back from it.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_FocusStateChangedEventProxy")]
  public static extern System.IntPtr CSharp_new_FocusStateChangedEventProxy(int jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_FocusStateChangedEventProxy")]
  public static extern void CSharp_delete_FocusStateChangedEventProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_FocusStateChangedEventProxy_getState")]
  public static extern int CSharp_FocusStateChangedEventProxy_getState(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IFocusStateChangedListenerProxy")]
  public static extern void CSharp_delete_IFocusStateChangedListenerProxy(HandleRef jarg1); 

  /// <summary>
  /// Forwards an event handle to the listener. Both the listener and the event are passed as
  /// HandleRef.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IFocusStateChangedListenerProxy_focusStateChanged")]
  public static extern void CSharp_IFocusStateChangedListenerProxy_focusStateChanged(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// Creates a native listener with no arguments. A director delegate is attached to it afterwards
  /// through director_connect.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IFocusStateChangedListenerProxy")]
  public static extern System.IntPtr CSharp_new_IFocusStateChangedListenerProxy();

  /// <summary>
  /// Connecting a director passes a managed delegate to native code. The listener must keep that
  /// delegate alive for as long as native code may call it.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IFocusStateChangedListenerProxy_director_connect")]
  public static extern void CSharp_IFocusStateChangedListenerProxy_director_connect(HandleRef jarg1, IFocusStateChangedListenerProxy.SwigDelegateIFocusStateChangedListenerProxy_0 delegate0);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IExposureProxy")]
  public static extern void CSharp_delete_IExposureProxy(HandleRef jarg1); 

  /// <summary>
  /// The exposure type comes back as an int code. The caller decides from it which derived exposure
  /// kind to treat the object as.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IExposureProxy_getExposureType")]
  public static extern int CSharp_IExposureProxy_getExposureType(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IExposureAutomaticProxy")]
  public static extern void CSharp_delete_IExposureAutomaticProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IExposureManualProxy")]
  public static extern void CSharp_delete_IExposureManualProxy(HandleRef jarg1); 

  /// <summary>
  /// The manual exposure functions exchange doubles: a minimum, a maximum, a current-value getter
  /// and a setter.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IExposureManualProxy_getMinExposureMilliseconds")]
  public static extern double CSharp_IExposureManualProxy_getMinExposureMilliseconds(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IExposureManualProxy_getMaxExposureMilliseconds")]
  public static extern double CSharp_IExposureManualProxy_getMaxExposureMilliseconds(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IExposureManualProxy_getMilliseconds")]
  public static extern double CSharp_IExposureManualProxy_getMilliseconds(HandleRef jarg1);

  /// <summary>
  /// The double is passed through exactly as given. No range check happens on the managed side of
  /// this call.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IExposureManualProxy_setMilliseconds")]
  public static extern void CSharp_IExposureManualProxy_setMilliseconds(HandleRef jarg1, double jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagingPropertyProxy")]
  public static extern void CSharp_delete_IImagingPropertyProxy(HandleRef jarg1); 

  /// <summary>
  /// The property type comes back as an int code, which the caller uses to choose among the typed
  /// accessors that follow.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagingPropertyType")]
  public static extern int CSharp_IImagingPropertyProxy_getImagingPropertyType(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_clone")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_clone(HandleRef jarg1);

  /// <summary>
  /// This starts a run of accessors that each take the generic property handle and return a pointer
  /// for one specific property kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyCameraSpecs")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getImagePropertyCameraSpecs(HandleRef jarg1);

  /// <summary>
  /// The managed name lacks the CSharp_ prefix. Binding follows the EntryPoint string.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicCameraRelativeToTelescope")]
  public static extern System.IntPtr IImagingPropertyProxy_getImagePropertyExtrinsicCameraRelativeToTelescope(HandleRef jarg1);

  /// <summary>
  /// This is another accessor whose managed name differs from its EntryPoint.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicTelescopeRelativeToInstrument")]
  public static extern System.IntPtr IImagingPropertyProxy_getImagePropertyExtrinsicTelescopeRelativeToInstrument(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyIntrinsic")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getImagePropertyIntrinsic(HandleRef jarg1);

  /// <summary>
  /// The managed name differs from the EntryPoint. The returned pointer is wrapped by the caller as
  /// a distortion property.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyIntrinsicDistortion")]
  public static extern System.IntPtr IImagingPropertyProxy_getImagePropertyIntrinsicDistortion(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyIntrinsicImage")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getImagePropertyIntrinsicImage(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyWhiteBalance")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getImagePropertyWhiteBalance(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyDigitalZoomStep")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getImagePropertyDigitalZoomStep(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyOpticalZoomStep")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getImagePropertyOpticalZoomStep(HandleRef jarg1);

  /// <summary>
  /// The camera id accessor uses a getCameraImageProperty spelling rather than getImageProperty,
  /// matching its native symbol.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getCameraImagePropertyCameraId")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getCameraImagePropertyCameraId(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getImagePropertyFlip")]
  public static extern System.IntPtr CSharp_IImagingPropertyProxy_getImagePropertyFlip(HandleRef jarg1);

  /// <summary>
  /// The managed name differs from its EntryPoint, and the native symbol again uses the
  /// getCameraImageProperty spelling.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagingPropertyProxy_getCameraImagePropertyOrientation")]
  public static extern System.IntPtr IImagingPropertyProxy_getCameraImagePropertyOrientation(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyWhiteBalanceProxy")]
  public static extern void CSharp_delete_IImagePropertyWhiteBalanceProxy(HandleRef jarg1); 

  /// <summary>
  /// The white balance type comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyWhiteBalanceProxy_getWhiteBalanceType")]
  public static extern int CSharp_IImagePropertyWhiteBalanceProxy_getWhiteBalanceType(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyJpegSettingsProxy")]
  public static extern void CSharp_delete_IImagePropertyJpegSettingsProxy(HandleRef jarg1); 

  /// <summary>
  /// JPEG quality comes back as a double.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyJpegSettingsProxy_getQuality")]
  public static extern double CSharp_IImagePropertyJpegSettingsProxy_getQuality(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyExposureProxy")]
  public static extern void CSharp_delete_IImagePropertyExposureProxy(HandleRef jarg1); 

  /// <summary>
  /// Returns a pointer to an exposure object. Its kind can be read through
  /// CSharp_IExposureProxy_getExposureType.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExposureProxy_getExposure")]
  public static extern System.IntPtr CSharp_IImagePropertyExposureProxy_getExposure(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyExposureCompensationProxy")]
  public static extern void CSharp_delete_IImagePropertyExposureCompensationProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a double.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExposureCompensationProxy_getExposureValue")]
  public static extern double IImagePropertyExposureCompensationProxy_getExposureValue(HandleRef jarg1);

  /// <summary>
  /// This managed name starts with delete_ rather than CSharp_delete_. It still binds to the
  /// CSharp_delete_ symbol named in its EntryPoint.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy")]
  public static extern void delete_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy(HandleRef jarg1); 

  /// <summary>
  /// Returns the property type as an int for this specific property kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getImagingPropertyType")]
  public static extern int IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getImagingPropertyType(HandleRef jarg1);

  /// <summary>
  /// getContractProperty returns a raw pointer, like the other contract property accessors further
  /// down.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getContractProperty")]
  public static extern System.IntPtr IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getContractProperty(HandleRef jarg1);

  /// <summary>
  /// The managed name starts with delete_ and the binding follows the EntryPoint.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy")]
  public static extern void delete_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getImagingPropertyType")]
  public static extern int IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getImagingPropertyType(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getContractProperty")]
  public static extern System.IntPtr IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getContractProperty(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyIntrinsicProxy")]
  public static extern void CSharp_delete_IImagePropertyIntrinsicProxy(HandleRef jarg1); 

  /// <summary>
  /// Returns a pointer from the intrinsic property.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyIntrinsicProxy_getContractProperty")]
  public static extern System.IntPtr CSharp_IImagePropertyIntrinsicProxy_getContractProperty(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyIntrinsicDistortionProxy")]
  public static extern void CSharp_delete_IImagePropertyIntrinsicDistortionProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix and the call returns a pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyIntrinsicDistortionProxy_getContractProperty")]
  public static extern System.IntPtr IImagePropertyIntrinsicDistortionProxy_getContractProperty(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyIntrinsicImageProxy")]
  public static extern void CSharp_delete_IImagePropertyIntrinsicImageProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyIntrinsicImageProxy_getContractProperty")]
  public static extern System.IntPtr CSharp_IImagePropertyIntrinsicImageProxy_getContractProperty(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyCameraSpecsProxy")]
  public static extern void CSharp_delete_IImagePropertyCameraSpecsProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyCameraSpecsProxy_getContractProperty")]
  public static extern System.IntPtr CSharp_IImagePropertyCameraSpecsProxy_getContractProperty(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyApertureProxy")]
  public static extern void CSharp_delete_IImagePropertyApertureProxy(HandleRef jarg1); 

  /// <summary>
  /// The focal number comes back as a double.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyApertureProxy_getFocalNumber")]
  public static extern double CSharp_IImagePropertyApertureProxy_getFocalNumber(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyOpticalZoomStepProxy")]
  public static extern void CSharp_delete_IImagePropertyOpticalZoomStepProxy(HandleRef jarg1); 

  /// <summary>
  /// The optical zoom step comes back as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyOpticalZoomStepProxy_getZoomStep")]
  public static extern int CSharp_IImagePropertyOpticalZoomStepProxy_getZoomStep(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyDigitalZoomStepProxy")]
  public static extern void CSharp_delete_IImagePropertyDigitalZoomStepProxy(HandleRef jarg1); 

  /// <summary>
  /// The digital zoom step also comes back as an int, from its own separate entry point.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyDigitalZoomStepProxy_getZoomStep")]
  public static extern int CSharp_IImagePropertyDigitalZoomStepProxy_getZoomStep(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImagePropertyFlipProxy")]
  public static extern void CSharp_delete_IImagePropertyFlipProxy(HandleRef jarg1); 

  /// <summary>
  /// The flip type comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyFlipProxy_getFlipType")]
  public static extern int CSharp_IImagePropertyFlipProxy_getFlipType(HandleRef jarg1);

  /// <summary>
  /// Creates an empty property container and takes no arguments.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ImagePropertyContainerProxy")]
  public static extern System.IntPtr CSharp_new_ImagePropertyContainerProxy();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ImagePropertyContainerProxy")]
  public static extern void CSharp_delete_ImagePropertyContainerProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a native pointer rather than managed
  /// values.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImagePropertyContainerProxy_listSupportedPropertyTypes")]
  public static extern System.IntPtr ImagePropertyContainerProxy_listSupportedPropertyTypes(HandleRef jarg1);

  /// <summary>
  /// hasProperty and getProperty take the same int type code, so a caller can check with one before
  /// fetching with the other.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImagePropertyContainerProxy_hasProperty")]
  public static extern bool CSharp_ImagePropertyContainerProxy_hasProperty(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImagePropertyContainerProxy_getProperty")]
  public static extern System.IntPtr CSharp_ImagePropertyContainerProxy_getProperty(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Adds a property by handle. Both the container and the property are passed as HandleRef.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImagePropertyContainerProxy_addProperty")]
  public static extern void CSharp_ImagePropertyContainerProxy_addProperty(HandleRef jarg1, HandleRef jarg2); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraImagePropertyCameraIdProxy")]
  public static extern void CSharp_delete_ICameraImagePropertyCameraIdProxy(HandleRef jarg1); 

  /// <summary>
  /// The camera id comes back as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraImagePropertyCameraIdProxy_getID")]
  public static extern int CSharp_ICameraImagePropertyCameraIdProxy_getID(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraImagePropertyOrientationProxy")]
  public static extern void CSharp_delete_ICameraImagePropertyOrientationProxy(HandleRef jarg1); 

  /// <summary>
  /// Returns a string. The marshaller converts the native result into a new managed string.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraImagePropertyOrientationProxy_getOrientation")]
  public static extern string CSharp_ICameraImagePropertyOrientationProxy_getOrientation(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureProxy")]
  public static extern void CSharp_delete_ICaptureProxy(HandleRef jarg1); 

  /// <summary>
  /// The capture type comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureProxy_getCaptureType")]
  public static extern int CSharp_ICaptureProxy_getCaptureType(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureProxy_clone")]
  public static extern System.IntPtr CSharp_ICaptureProxy_clone(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImageFormatProxy")]
  public static extern void CSharp_delete_IImageFormatProxy(HandleRef jarg1); 

  /// <summary>
  /// The format type comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageFormatProxy_getFormatType")]
  public static extern int CSharp_IImageFormatProxy_getFormatType(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageFormatProxy_clone")]
  public static extern System.IntPtr CSharp_IImageFormatProxy_clone(HandleRef jarg1);

  /// <summary>
  /// Returns a pointer meant to be wrapped as the JPEG format.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageFormatProxy_getIImageFormatJpeg")]
  public static extern System.IntPtr CSharp_IImageFormatProxy_getIImageFormatJpeg(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImageFormatJpegProxy")]
  public static extern void CSharp_delete_IImageFormatJpegProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageFormatJpegProxy_getQuality")]
  public static extern double CSharp_IImageFormatJpegProxy_getQuality(HandleRef jarg1);

  /// <summary>
  /// The setter passes the double through unchanged, with no managed-side range check.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageFormatJpegProxy_setQuality")]
  public static extern void CSharp_IImageFormatJpegProxy_setQuality(HandleRef jarg1, double jarg2); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IImageCaptureProxy")]
  public static extern void CSharp_delete_IImageCaptureProxy(HandleRef jarg1); 

  /// <summary>
  /// Gives the number of elements getStream will write, so the caller can size the buffer before
  /// calling getStream.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getStreamLength")]
  public static extern int CSharp_IImageCaptureProxy_getStreamLength(HandleRef jarg1);

  /// <summary>
  /// The caller supplies the buffer through ArrayHandle. Its Size should be at least the value
  /// returned by getStreamLength for the same capture, so the full stream fits.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getStream")]
  public static extern int CSharp_IImageCaptureProxy_getStream(HandleRef jarg1, ArrayHandle jarg2);

  /// <summary>
  /// Width and height are unsigned. Casting a value above int.MaxValue to int in an unchecked
  /// context would wrap it to a negative number.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getWidth")]
  public static extern uint CSharp_IImageCaptureProxy_getWidth(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getHeight")]
  public static extern uint CSharp_IImageCaptureProxy_getHeight(HandleRef jarg1);

  /// <summary>
  /// The format comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getFormat")]
  public static extern int CSharp_IImageCaptureProxy_getFormat(HandleRef jarg1);

  /// <summary>
  /// The timestamp is a signed 64-bit value. Its unit and epoch are defined by native code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getTimeStamp")]
  public static extern long CSharp_IImageCaptureProxy_getTimeStamp(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_hasProperty")]
  public static extern bool CSharp_IImageCaptureProxy_hasProperty(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes the same int type code that hasProperty checks and returns a pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getProperty")]
  public static extern System.IntPtr CSharp_IImageCaptureProxy_getProperty(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_getIImageCapture")]
  public static extern System.IntPtr CSharp_IImageCaptureProxy_getIImageCapture(HandleRef jarg1);

  /// <summary>
  /// Creates an event from an image capture handle passed as HandleRef.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_ImageUpdateEventProxy")]
  public static extern System.IntPtr CSharp_new_ImageUpdateEventProxy(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ImageUpdateEventProxy")]
  public static extern void CSharp_delete_ImageUpdateEventProxy(HandleRef jarg1); 

  /// <summary>
  /// Reads back a pointer from the event.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ImageUpdateEventProxy_getImage")]
  public static extern System.IntPtr CSharp_ImageUpdateEventProxy_getImage(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IPanoramaEstimateProxy")]
  public static extern void CSharp_delete_IPanoramaEstimateProxy(HandleRef jarg1); 

  /// <summary>
  /// Completed and total counts are both ints, so a progress fraction needs floating division: 3 of
  /// 12 gives 0.25, while integer division gives 0.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaEstimateProxy_getImagesCompleted")]
  public static extern int CSharp_IPanoramaEstimateProxy_getImagesCompleted(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaEstimateProxy_getImagesTotal")]
  public static extern int CSharp_IPanoramaEstimateProxy_getImagesTotal(HandleRef jarg1);

  /// <summary>
  /// The time estimate comes back as a pointer, not as a number.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaEstimateProxy_getTimeEstimate")]
  public static extern System.IntPtr CSharp_IPanoramaEstimateProxy_getTimeEstimate(HandleRef jarg1);

  /// <summary>
  /// Creates a status event from an estimate handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_PanoramaStatusUpdateEventProxy")]
  public static extern System.IntPtr CSharp_new_PanoramaStatusUpdateEventProxy(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_PanoramaStatusUpdateEventProxy")]
  public static extern void CSharp_delete_PanoramaStatusUpdateEventProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_PanoramaStatusUpdateEventProxy_getEstimate")]
  public static extern System.IntPtr CSharp_PanoramaStatusUpdateEventProxy_getEstimate(HandleRef jarg1);

  /// <summary>
  /// Creates a state event from an int state code. getState below returns it as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_PanoramaStateUpdateEventProxy")]
  public static extern System.IntPtr CSharp_new_PanoramaStateUpdateEventProxy(int jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_PanoramaStateUpdateEventProxy")]
  public static extern void CSharp_delete_PanoramaStateUpdateEventProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_PanoramaStateUpdateEventProxy_getState")]
  public static extern int CSharp_PanoramaStateUpdateEventProxy_getState(HandleRef jarg1);

  /// <summary>
  /// Takes a capture handle and an int. getImageIndex and getCapture read them back from the event.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_PanoramaUpdateEventProxy")]
  public static extern System.IntPtr CSharp_new_PanoramaUpdateEventProxy(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_PanoramaUpdateEventProxy")]
  public static extern void CSharp_delete_PanoramaUpdateEventProxy(HandleRef jarg1); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_PanoramaUpdateEventProxy_getImageIndex")]
  public static extern int CSharp_PanoramaUpdateEventProxy_getImageIndex(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_PanoramaUpdateEventProxy_getCapture")]
  public static extern System.IntPtr CSharp_PanoramaUpdateEventProxy_getCapture(HandleRef jarg1);

  /// <summary>
  /// Creates a native state listener with no arguments. Its director is attached afterwards.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IPanoramaStateListenerProxy")]
  public static extern System.IntPtr CSharp_new_IPanoramaStateListenerProxy();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IPanoramaStateListenerProxy")]
  public static extern void CSharp_delete_IPanoramaStateListenerProxy(HandleRef jarg1); 

  /// <summary>
  /// Delivers an event handle to the listener. Both arguments are HandleRef.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaStateListenerProxy_onPanoramaStateChange")]
  public static extern void CSharp_IPanoramaStateListenerProxy_onPanoramaStateChange(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// Same rule as the focus listener: the delegate passed here must stay reachable while the native
  /// listener can still call back.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaStateListenerProxy_director_connect")]
  public static extern void CSharp_IPanoramaStateListenerProxy_director_connect(HandleRef jarg1, IPanoramaStateListenerProxy.NativeStateDelegate delegate0);

  /// <summary>
  /// Creates a native image listener with no arguments.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IPanoramaImageListenerProxy")]
  public static extern System.IntPtr CSharp_new_IPanoramaImageListenerProxy();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IPanoramaImageListenerProxy")]
  public static extern void CSharp_delete_IPanoramaImageListenerProxy(HandleRef jarg1); 

  /// <summary>
  /// Delivers an update event handle to the image listener.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaImageListenerProxy_onPanoramaUpdate")]
  public static extern void CSharp_IPanoramaImageListenerProxy_onPanoramaUpdate(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The delegate passed here must stay reachable while the native listener can still call back.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaImageListenerProxy_director_connect")]
  public static extern void CSharp_IPanoramaImageListenerProxy_director_connect(HandleRef jarg1, IPanoramaImageListenerProxy.NativeUpdateDelegate delegate0);

  /// <summary>
  /// Creates a native status listener with no arguments.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IPanoramaStatusListenerProxy")]
  public static extern System.IntPtr CSharp_new_IPanoramaStatusListenerProxy();

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IPanoramaStatusListenerProxy")]
  public static extern void CSharp_delete_IPanoramaStatusListenerProxy(HandleRef jarg1); 

  /// <summary>
  /// Delivers a status event handle to the status listener.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaStatusListenerProxy_onPanoramaStatusChange")]
  public static extern void CSharp_IPanoramaStatusListenerProxy_onPanoramaStatusChange(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The delegate passed here must stay reachable while the native listener can still call back.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramaStatusListenerProxy_director_connect")]
  public static extern void CSharp_IPanoramaStatusListenerProxy_director_connect(HandleRef jarg1, IPanoramaStatusListenerProxy.StatusChangeDelegate delegate0);

  /// <summary>
  /// Creates a video streaming event from an image capture handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_VideoStreamingUpdateEventProxy")]
  public static extern System.IntPtr CSharp_new_VideoStreamingUpdateEventProxy(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_VideoStreamingUpdateEventProxy")]
  public static extern void CSharp_delete_VideoStreamingUpdateEventProxy(HandleRef jarg1); 

  /// <summary>
  /// Reads the image capture pointer back from the event.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_VideoStreamingUpdateEventProxy_getImageCapture")]
  public static extern System.IntPtr CSharp_VideoStreamingUpdateEventProxy_getImageCapture(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IVideoStreamingUpdateListenerProxy")]
  public static extern void CSharp_delete_IVideoStreamingUpdateListenerProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix. The call delivers an event handle to the video listener.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IVideoStreamingUpdateListenerProxy_videoStreamingUpdate")]
  public static extern void IVideoStreamingUpdateListenerProxy_videoStreamingUpdate(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// Creates a native video listener with no arguments. Its director is attached afterwards.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_new_IVideoStreamingUpdateListenerProxy")]
  public static extern System.IntPtr CSharp_new_IVideoStreamingUpdateListenerProxy();

  /// <summary>
  /// The delegate passed here must stay reachable while the native listener can still call back.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IVideoStreamingUpdateListenerProxy_director_connect")]
  public static extern void CSharp_IVideoStreamingUpdateListenerProxy_director_connect(HandleRef jarg1, IVideoStreamingUpdateListenerProxy.VideoStreamingUpdateDelegate delegate0);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterBrightnessProxy")]
  public static extern void CSharp_delete_ICaptureParameterBrightnessProxy(HandleRef jarg1); 

  /// <summary>
  /// Minimum and maximum come from separate calls. setBrightness passes its int unchecked on the
  /// managed side, so keeping within those bounds is left to the caller or to native code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterBrightnessProxy_getMinBrightness")]
  public static extern int CSharp_ICaptureParameterBrightnessProxy_getMinBrightness(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterBrightnessProxy_getMaxBrightness")]
  public static extern int CSharp_ICaptureParameterBrightnessProxy_getMaxBrightness(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterBrightnessProxy_getBrightness")]
  public static extern int CSharp_ICaptureParameterBrightnessProxy_getBrightness(HandleRef jarg1);

  /// <summary>
  /// Passes the brightness as an int, with no managed-side check against the bounds above.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterBrightnessProxy_setBrightness")]
  public static extern void CSharp_ICaptureParameterBrightnessProxy_setBrightness(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterFrameProxy")]
  public static extern void CSharp_delete_ICaptureParameterFrameProxy(HandleRef jarg1); 

  /// <summary>
  /// Returns a native pointer rather than a managed list of frame types.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameProxy_listAllFrameTypes")]
  public static extern System.IntPtr CSharp_ICaptureParameterFrameProxy_listAllFrameTypes(HandleRef jarg1);

  /// <summary>
  /// Creates a frame from an int type code and returns a pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameProxy_createFrame")]
  public static extern System.IntPtr CSharp_ICaptureParameterFrameProxy_createFrame(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameProxy_getFrame")]
  public static extern System.IntPtr CSharp_ICaptureParameterFrameProxy_getFrame(HandleRef jarg1);

  /// <summary>
  /// Sets the frame by handle. The frame object is passed as HandleRef.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameProxy_setFrame")]
  public static extern void CSharp_ICaptureParameterFrameProxy_setFrame(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// Returns a pointer to the default frame.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameProxy_getDefaultFrame")]
  public static extern System.IntPtr CSharp_ICaptureParameterFrameProxy_getDefaultFrame(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterFrameRateMaximumProxy")]
  public static extern void CSharp_delete_ICaptureParameterFrameRateMaximumProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a native pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameRateMaximumProxy_listSupportedFrameRates")]
  public static extern System.IntPtr ICaptureParameterFrameRateMaximumProxy_listSupportedFrameRates(HandleRef jarg1);

  /// <summary>
  /// Checks whether a given int value is supported. The bool comes back as a 4-byte value.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameRateMaximumProxy_isSupported")]
  public static extern bool CSharp_ICaptureParameterFrameRateMaximumProxy_isSupported(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The managed name lacks the prefix, and the call returns the maximum frame rate as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameRateMaximumProxy_getFrameRateMaximum")]
  public static extern int ICaptureParameterFrameRateMaximumProxy_getFrameRateMaximum(HandleRef jarg1);

  /// <summary>
  /// The managed name lacks the prefix. The int is passed through unchecked; isSupported above
  /// reports whether a value is accepted.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameRateMaximumProxy_setFrameRateMaximum")]
  public static extern void ICaptureParameterFrameRateMaximumProxy_setFrameRateMaximum(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterPanoramaOverlapProxy")]
  public static extern void CSharp_delete_ICaptureParameterPanoramaOverlapProxy(HandleRef jarg1); 

  /// <summary>
  /// Overlap is read and written as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterPanoramaOverlapProxy_getOverlap")]
  public static extern int CSharp_ICaptureParameterPanoramaOverlapProxy_getOverlap(HandleRef jarg1);

  /// <summary>
  /// Passes the overlap int unchanged to native code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterPanoramaOverlapProxy_setOverlap")]
  public static extern void CSharp_ICaptureParameterPanoramaOverlapProxy_setOverlap(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterImageFormatProxy")]
  public static extern void CSharp_delete_ICaptureParameterImageFormatProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a native pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageFormatProxy_listSupportedImageFormatTypes")]
  public static extern System.IntPtr ICaptureParameterImageFormatProxy_listSupportedImageFormatTypes(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageFormatProxy_isSupported")]
  public static extern bool CSharp_ICaptureParameterImageFormatProxy_isSupported(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Creates an image format from an int type code and returns a pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageFormatProxy_createImageFormat")]
  public static extern System.IntPtr CSharp_ICaptureParameterImageFormatProxy_createImageFormat(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageFormatProxy_getImageFormat")]
  public static extern System.IntPtr CSharp_ICaptureParameterImageFormatProxy_getImageFormat(HandleRef jarg1);

  /// <summary>
  /// Sets the image format by handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageFormatProxy_setImageFormat")]
  public static extern void CSharp_ICaptureParameterImageFormatProxy_setImageFormat(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a pointer to the default format.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageFormatProxy_getDefaultImageFormat")]
  public static extern System.IntPtr ICaptureParameterImageFormatProxy_getDefaultImageFormat(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterImageResolutionProxy")]
  public static extern void CSharp_delete_ICaptureParameterImageResolutionProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a native pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageResolutionProxy_listSupportedResolutions")]
  public static extern System.IntPtr ICaptureParameterImageResolutionProxy_listSupportedResolutions(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageResolutionProxy_isSupported")]
  public static extern bool CSharp_ICaptureParameterImageResolutionProxy_isSupported(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The resolution is read as an int. setResolution below writes an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageResolutionProxy_getResolution")]
  public static extern int CSharp_ICaptureParameterImageResolutionProxy_getResolution(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageResolutionProxy_setResolution")]
  public static extern void CSharp_ICaptureParameterImageResolutionProxy_setResolution(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterOpticalZoomProxy")]
  public static extern void CSharp_delete_ICaptureParameterOpticalZoomProxy(HandleRef jarg1); 

  /// <summary>
  /// The step count and the current step are both ints.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterOpticalZoomProxy_getNumberOfSteps")]
  public static extern int CSharp_ICaptureParameterOpticalZoomProxy_getNumberOfSteps(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterOpticalZoomProxy_getZoomStep")]
  public static extern int CSharp_ICaptureParameterOpticalZoomProxy_getZoomStep(HandleRef jarg1);

  /// <summary>
  /// Passes the step as an int without a managed-side range check.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterOpticalZoomProxy_setZoomStep")]
  public static extern void CSharp_ICaptureParameterOpticalZoomProxy_setZoomStep(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int argument besides the handle and returns a double, unlike getZoomStep, which
  /// returns an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterOpticalZoomProxy_getMagnification")]
  public static extern double CSharp_ICaptureParameterOpticalZoomProxy_getMagnification(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterSharpnessProxy")]
  public static extern void CSharp_delete_ICaptureParameterSharpnessProxy(HandleRef jarg1); 

  /// <summary>
  /// The maximum sharpness value and the modifier are both ints.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterSharpnessProxy_getMaxSharpnessValue")]
  public static extern int CSharp_ICaptureParameterSharpnessProxy_getMaxSharpnessValue(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterSharpnessProxy_getSharpnessModifier")]
  public static extern int CSharp_ICaptureParameterSharpnessProxy_getSharpnessModifier(HandleRef jarg1);

  /// <summary>
  /// Passes the modifier int unchanged to native code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterSharpnessProxy_setSharpnessModifier")]
  public static extern void CSharp_ICaptureParameterSharpnessProxy_setSharpnessModifier(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterVideoQualityProxy")]
  public static extern void CSharp_delete_ICaptureParameterVideoQualityProxy(HandleRef jarg1); 

  /// <summary>
  /// Video quality is read and written as a double.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoQualityProxy_getVideoQuality")]
  public static extern double CSharp_ICaptureParameterVideoQualityProxy_getVideoQuality(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoQualityProxy_setVideoQuality")]
  public static extern void CSharp_ICaptureParameterVideoQualityProxy_setVideoQuality(HandleRef jarg1, double jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterVideoDigitalZoomProxy")]
  public static extern void CSharp_delete_ICaptureParameterVideoDigitalZoomProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns the step count as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoDigitalZoomProxy_getNumberOfSteps")]
  public static extern int ICaptureParameterVideoDigitalZoomProxy_getNumberOfSteps(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoDigitalZoomProxy_getZoomStep")]
  public static extern int CSharp_ICaptureParameterVideoDigitalZoomProxy_getZoomStep(HandleRef jarg1);

  /// <summary>
  /// Passes the step as an int unchanged.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoDigitalZoomProxy_setZoomStep")]
  public static extern void CSharp_ICaptureParameterVideoDigitalZoomProxy_setZoomStep(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The managed name lacks the prefix. It takes an int and returns a double.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoDigitalZoomProxy_getMagnification")]
  public static extern double ICaptureParameterVideoDigitalZoomProxy_getMagnification(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterVideoResolutionProxy")]
  public static extern void CSharp_delete_ICaptureParameterVideoResolutionProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a native pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoResolutionProxy_listSupportedResolutions")]
  public static extern System.IntPtr ICaptureParameterVideoResolutionProxy_listSupportedResolutions(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoResolutionProxy_isSupported")]
  public static extern bool CSharp_ICaptureParameterVideoResolutionProxy_isSupported(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The video resolution is read as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoResolutionProxy_getResolution")]
  public static extern int CSharp_ICaptureParameterVideoResolutionProxy_getResolution(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoResolutionProxy_setResolution")]
  public static extern void CSharp_ICaptureParameterVideoResolutionProxy_setResolution(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICaptureParameterWhiteBalanceProxy")]
  public static extern void CSharp_delete_ICaptureParameterWhiteBalanceProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a native pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterWhiteBalanceProxy_listSupportedWhiteBalanceTypes")]
  public static extern System.IntPtr ICaptureParameterWhiteBalanceProxy_listSupportedWhiteBalanceTypes(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterWhiteBalanceProxy_isSupported")]
  public static extern bool CSharp_ICaptureParameterWhiteBalanceProxy_isSupported(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The managed name lacks the prefix, and the call returns the white balance type as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterWhiteBalanceProxy_getWhiteBalanceType")]
  public static extern int ICaptureParameterWhiteBalanceProxy_getWhiteBalanceType(HandleRef jarg1);

  /// <summary>
  /// The managed name lacks the prefix. It passes the type int unchanged.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterWhiteBalanceProxy_setWhiteBalanceType")]
  public static extern void ICaptureParameterWhiteBalanceProxy_setWhiteBalanceType(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraFeatureProxy")]
  public static extern void CSharp_delete_ICameraFeatureProxy(HandleRef jarg1); 

  /// <summary>
  /// The feature type comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_getFeatureType")]
  public static extern int CSharp_ICameraFeatureProxy_getFeatureType(HandleRef jarg1);

  /// <summary>
  /// The managed name lacks the prefix, and the call returns a native pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_listSupportedCaptureParameterTypes")]
  public static extern System.IntPtr ICameraFeatureProxy_listSupportedCaptureParameterTypes(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_isSupported")]
  public static extern bool CSharp_ICameraFeatureProxy_isSupported(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Creates a capture parameter from an int type code and returns a pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_createCaptureParameter")]
  public static extern System.IntPtr CSharp_ICameraFeatureProxy_createCaptureParameter(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The four getCameraFeature accessors each return a pointer for one feature kind from the same
  /// generic feature handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_getCameraFeatureImage")]
  public static extern System.IntPtr CSharp_ICameraFeatureProxy_getCameraFeatureImage(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_getCameraFeatureVideo")]
  public static extern System.IntPtr CSharp_ICameraFeatureProxy_getCameraFeatureVideo(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_getCameraFeatureFocus")]
  public static extern System.IntPtr CSharp_ICameraFeatureProxy_getCameraFeatureFocus(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureProxy_getCameraFeaturePanorama")]
  public static extern System.IntPtr CSharp_ICameraFeatureProxy_getCameraFeaturePanorama(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraFeatureImageProxy")]
  public static extern void CSharp_delete_ICameraFeatureImageProxy(HandleRef jarg1); 

  /// <summary>
  /// Numbered overloads: the first captures with no extra argument, and the second also passes a
  /// parameter handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureImageProxy_captureImage__SWIG_0")]
  public static extern System.IntPtr CSharp_ICameraFeatureImageProxy_captureImage__SWIG_0(HandleRef jarg1);

  /// <summary>
  /// The second argument is a parameter handle, passed as HandleRef so its wrapper stays alive
  /// during the capture.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureImageProxy_captureImage__SWIG_1")]
  public static extern System.IntPtr CSharp_ICameraFeatureImageProxy_captureImage__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraFeatureFocusProxy")]
  public static extern void CSharp_delete_ICameraFeatureFocusProxy(HandleRef jarg1); 

  /// <summary>
  /// Native code keeps a reference to the listener after it is added, so the managed listener
  /// should outlive the registration until the matching remove call.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureFocusProxy_addFocusStateChangedListener")]
  public static extern void CSharp_ICameraFeatureFocusProxy_addFocusStateChangedListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The managed name lacks the prefix. It takes the same listener handle that was passed to the
  /// add function.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureFocusProxy_removeFocusStateChangedListener")]
  public static extern void ICameraFeatureFocusProxy_removeFocusStateChangedListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The focus state comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureFocusProxy_getCurrentFocusState")]
  public static extern int CSharp_ICameraFeatureFocusProxy_getCurrentFocusState(HandleRef jarg1);

  /// <summary>
  /// The bool result is marshalled as a 4-byte value.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureFocusProxy_canFocusToPixel")]
  public static extern bool CSharp_ICameraFeatureFocusProxy_canFocusToPixel(HandleRef jarg1);

  /// <summary>
  /// Takes three doubles after the handle. canFocusToPixel reports whether the camera supports this
  /// call.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureFocusProxy_focusToPixel")]
  public static extern void CSharp_ICameraFeatureFocusProxy_focusToPixel(HandleRef jarg1, double jarg2, double jarg3, double jarg4);

  /// <summary>
  /// Takes one double besides the handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureFocusProxy_focusToDistance")]
  public static extern void CSharp_ICameraFeatureFocusProxy_focusToDistance(HandleRef jarg1, double jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraFeaturePanoramaProxy")]
  public static extern void CSharp_delete_ICameraFeaturePanoramaProxy(HandleRef jarg1); 

  /// <summary>
  /// Each add function here has a matching remove function that should be called with the same
  /// listener handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_addPanoramaImageListener")]
  public static extern void CSharp_ICameraFeaturePanoramaProxy_addPanoramaImageListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The managed name lacks the prefix. It removes a listener previously added by handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_removePanoramaImageListener")]
  public static extern void ICameraFeaturePanoramaProxy_removePanoramaImageListener(HandleRef jarg1, HandleRef jarg2); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_addPanoramaStateListener")]
  public static extern void CSharp_ICameraFeaturePanoramaProxy_addPanoramaStateListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The managed name lacks the prefix and binds through the EntryPoint.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_removePanoramaStateListener")]
  public static extern void ICameraFeaturePanoramaProxy_removePanoramaStateListener(HandleRef jarg1, HandleRef jarg2); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_addPanoramaStatusListener")]
  public static extern void CSharp_ICameraFeaturePanoramaProxy_addPanoramaStatusListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The managed name lacks the prefix and binds through the EntryPoint.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_removePanoramaStatusListener")]
  public static extern void ICameraFeaturePanoramaProxy_removePanoramaStatusListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// Starts the panorama with a handle argument. stopPanorama below takes only the feature handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_startPanorama")]
  public static extern void CSharp_ICameraFeaturePanoramaProxy_startPanorama(HandleRef jarg1, HandleRef jarg2); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_stopPanorama")]
  public static extern void CSharp_ICameraFeaturePanoramaProxy_stopPanorama(HandleRef jarg1);

  /// <summary>
  /// Takes a handle and returns a pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_estimatePanorama")]
  public static extern System.IntPtr CSharp_ICameraFeaturePanoramaProxy_estimatePanorama(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// The panorama state comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_getPanoramaState")]
  public static extern int CSharp_ICameraFeaturePanoramaProxy_getPanoramaState(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraFeatureVideoProxy")]
  public static extern void CSharp_delete_ICameraFeatureVideoProxy(HandleRef jarg1); 

  /// <summary>
  /// The managed name lacks the prefix. It adds a listener by handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_addVideoStreamingUpdateListener")]
  public static extern void ICameraFeatureVideoProxy_addVideoStreamingUpdateListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The managed name lacks the prefix. It removes a listener by handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_removeVideoStreamingUpdateListener")]
  public static extern void ICameraFeatureVideoProxy_removeVideoStreamingUpdateListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The managed name lacks the prefix. It adds a state listener by handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_addStreamingStateChangedListener")]
  public static extern void ICameraFeatureVideoProxy_addStreamingStateChangedListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The managed name lacks the prefix. It removes a state listener by handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_removeStreamingStateChangedListener")]
  public static extern void ICameraFeatureVideoProxy_removeStreamingStateChangedListener(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// The streaming state comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_getVideoStreamingState")]
  public static extern int CSharp_ICameraFeatureVideoProxy_getVideoStreamingState(HandleRef jarg1);

  /// <summary>
  /// Starts video with a handle argument. stopVideo takes only the feature handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_startVideo")]
  public static extern void CSharp_ICameraFeatureVideoProxy_startVideo(HandleRef jarg1, HandleRef jarg2); 

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_stopVideo")]
  public static extern void CSharp_ICameraFeatureVideoProxy_stopVideo(HandleRef jarg1);

  /// <summary>
  /// Takes a handle, like startVideo.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_changeVideo")]
  public static extern void CSharp_ICameraFeatureVideoProxy_changeVideo(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// Returns a pointer. setCommunicator below takes a handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_getCommunicator")]
  public static extern System.IntPtr CSharp_ICameraFeatureVideoProxy_getCommunicator(HandleRef jarg1);

  /// <summary>
  /// Sets the communicator by handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_setCommunicator")]
  public static extern void CSharp_ICameraFeatureVideoProxy_setCommunicator(HandleRef jarg1, HandleRef jarg2); 

  /// <summary>
  /// Takes two doubles and returns a native pointer to calibration data.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_getImageCalibration")]
  public static extern System.IntPtr CSharp_ICameraFeatureVideoProxy_getImageCalibration(HandleRef jarg1, double jarg2, double jarg3);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ICameraProxy")]
  public static extern void CSharp_delete_ICameraProxy(HandleRef jarg1); 

  /// <summary>
  /// The camera info comes back as an int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraProxy_getCameraInfo")]
  public static extern int CSharp_ICameraProxy_getCameraInfo(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraProxy_hasProperty")]
  public static extern bool CSharp_ICameraProxy_hasProperty(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int code and returns a pointer. hasProperty above checks the same code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraProxy_getProperty")]
  public static extern System.IntPtr CSharp_ICameraProxy_getProperty(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraProxy_hasFeature")]
  public static extern bool CSharp_ICameraProxy_hasFeature(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int code and returns a pointer. hasFeature above checks the same code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraProxy_getFeature")]
  public static extern System.IntPtr CSharp_ICameraProxy_getFeature(HandleRef jarg1, int jarg2);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_IFrameDecoderProxy")]
  public static extern void CSharp_delete_IFrameDecoderProxy(HandleRef jarg1); 

  /// <summary>
  /// The decoder type comes back as an int code.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IFrameDecoderProxy_Type")]
  public static extern int CSharp_IFrameDecoderProxy_Type(HandleRef jarg1);

  /// <summary>
  /// Called with two integers before frames are decoded, and CloseDecoder ends the session. The
  /// meaning of the two integers is defined by the native decoder.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IFrameDecoderProxy_InitDecoder")]
  public static extern void CSharp_IFrameDecoderProxy_InitDecoder(HandleRef jarg1, int jarg2, int jarg3); 

  /// <summary>
  /// Takes only the decoder handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IFrameDecoderProxy_CloseDecoder")]
  public static extern void CSharp_IFrameDecoderProxy_CloseDecoder(HandleRef jarg1);

  /// <summary>
  /// Takes two caller-owned buffers, the encoded frame and the output, both passed as ArrayHandle
  /// values. The returned unsigned value comes from native code, and the output buffer must be
  /// sized by the caller beforehand.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IFrameDecoderProxy_DecodeFrame")]
  public static extern uint CSharp_IFrameDecoderProxy_DecodeFrame(HandleRef jarg1, ArrayHandle jarg2, ArrayHandle jarg4);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_delete_ISsiVisionProxy")]
  public static extern void CSharp_delete_ISsiVisionProxy(HandleRef jarg1); 

  /// <summary>
  /// Returns a native pointer rather than managed values.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ISsiVisionProxy_listAvailableCameras")]
  public static extern System.IntPtr CSharp_ISsiVisionProxy_listAvailableCameras(HandleRef jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ISsiVisionProxy_hasCamera")]
  public static extern bool CSharp_ISsiVisionProxy_hasCamera(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int and returns a pointer. hasCamera above checks the same int.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ISsiVisionProxy_getCamera")]
  public static extern System.IntPtr CSharp_ISsiVisionProxy_getCamera(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Takes an int and returns a pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ISsiVisionProxy_CreateFrameDecoder")]
  public static extern System.IntPtr CSharp_ISsiVisionProxy_CreateFrameDecoder(HandleRef jarg1, int jarg2);

  /// <summary>
  /// Returns a pointer from the vision handle.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ISsiVisionProxy_getSsiVision")]
  public static extern System.IntPtr CSharp_ISsiVisionProxy_getSsiVision(HandleRef jarg1);

  /// <summary>
  /// Upcast functions take a derived native pointer and return the pointer for its base type. The
  /// two may differ under multiple inheritance, so a derived pointer must not be used as a base
  /// pointer without this conversion.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IPanoramicCaptureParameterProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IPanoramicCaptureParameterProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The upcasts take a raw IntPtr rather than a HandleRef, so nothing keeps the owning wrapper
  /// reachable during the call and the caller must hold its own reference.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureParameterProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImageCaptureParameterProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IVideoCaptureParameterProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IVideoCaptureParameterProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The upcast for the automatic exposure kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IExposureAutomaticProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IExposureAutomaticProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The upcast for the manual exposure kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IExposureManualProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IExposureManualProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyWhiteBalanceProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyWhiteBalanceProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyJpegSettingsProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyJpegSettingsProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExposureProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyExposureProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExposureCompensationProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyExposureCompensationProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The managed name lacks the prefix, and the call takes and returns a raw pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_SWIGUpcast")]
  public static extern System.IntPtr IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The managed name lacks the prefix, and the call takes and returns a raw pointer.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_SWIGUpcast")]
  public static extern System.IntPtr IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyIntrinsicProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyIntrinsicProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyIntrinsicDistortionProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyIntrinsicDistortionProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyIntrinsicImageProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyIntrinsicImageProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyCameraSpecsProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyCameraSpecsProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyApertureProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyApertureProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyOpticalZoomStepProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyOpticalZoomStepProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyDigitalZoomStepProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyDigitalZoomStepProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyFlipProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyFlipProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraImagePropertyCameraIdProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICameraImagePropertyCameraIdProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraImagePropertyOrientationProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICameraImagePropertyOrientationProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageFormatJpegProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImageFormatJpegProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImagePropertyCaptureProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImagePropertyCaptureProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The upcast for the image capture kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_IImageCaptureProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_IImageCaptureProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterFrameProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterFrameRateMaximumProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterFrameRateMaximumProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterPanoramaOverlapProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterPanoramaOverlapProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageFormatProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterImageFormatProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterImageResolutionProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterImageResolutionProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoQualityProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterVideoQualityProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoDigitalZoomProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterVideoDigitalZoomProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICaptureParameterVideoResolutionProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICaptureParameterVideoResolutionProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The upcast for the image feature kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureImageProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICameraFeatureImageProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureFocusProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICameraFeatureFocusProxy_SWIGUpcast(System.IntPtr jarg1);

  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeaturePanoramaProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICameraFeaturePanoramaProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The upcast for the video feature kind.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ICameraFeatureVideoProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ICameraFeatureVideoProxy_SWIGUpcast(System.IntPtr jarg1);

  /// <summary>
  /// The last upcast. It takes and returns a raw IntPtr like the rest.
  /// </summary>
  [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint="CSharp_ISsiVisionProxy_SWIGUpcast")]
  public static extern System.IntPtr CSharp_ISsiVisionProxy_SWIGUpcast(System.IntPtr jarg1);
}

}
