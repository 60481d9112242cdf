// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// A 360-degree prism target. It can read and set its lock mode and list the modes the native side
/// supports.
/// </summary>
public class IPrism360DegreeTargetProxy : ITargetProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The target base stores the converted pointer, and cPtr stays here for the lock-mode calls.
  /// </summary>
  internal IPrism360DegreeTargetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IPrism360DegreeTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IPrism360DegreeTargetProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IPrism360DegreeTargetProxy obj) {
    return GetCPtr(obj);
  }

  ~IPrism360DegreeTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes at most once, and only while owning. Subsequent calls just reach ITargetProxy's
  /// Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The inherited flag is reset first so that ITargetProxy does not act on ownership
          // afterwards.
          swigCMemOwn = false;
          NativeBindings.delete_IPrism360DegreeTargetProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual Prism360DegreeTargetLockModeProxy getTargetLockMode() {
    // Casting the native int does not validate it, so unknown modes arrive as unnamed enum values.
    Prism360DegreeTargetLockModeProxy ret = (Prism360DegreeTargetLockModeProxy)NativeBindings.IPrism360DegreeTargetProxy_getTargetLockMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setTargetLockMode(Prism360DegreeTargetLockModeProxy targetLockMode) {
    // Sends the enum's int value without checking it against listSupportedTargetLockModes. An
    // unsupported mode only fails if the native call reports an error.
    NativeBindings.IPrism360DegreeTargetProxy_setTargetLockMode(swigCPtr, (int)targetLockMode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Each call creates a new native list and wraps it in a new vector proxy.
  /// </summary>
  public virtual Prism360DegreeTargetLockModeVector listSupportedTargetLockModes() {
    global::System.IntPtr cPtr = NativeBindings.IPrism360DegreeTargetProxy_listSupportedTargetLockModes(swigCPtr);
    // Unlike the lookup proxies, this vector owns its native list, so disposing it deletes the
    // list. An undisposed vector waits for its finalizer.
    Prism360DegreeTargetLockModeVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new Prism360DegreeTargetLockModeVector(cPtr, true);
    // On a pending error the owning vector just built is dropped, and its native list is freed
    // only when the finalizer runs.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
