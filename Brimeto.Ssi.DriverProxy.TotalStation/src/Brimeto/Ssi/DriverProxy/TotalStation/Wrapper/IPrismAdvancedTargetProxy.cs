// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// An advanced prism target. It exposes the target state and a working mode that can be read, set
/// and listed.
/// </summary>
public class IPrismAdvancedTargetProxy : ITargetProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// ITargetProxy receives the converted pointer, and this class keeps cPtr for its own calls.
  /// </summary>
  internal IPrismAdvancedTargetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IPrismAdvancedTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IPrismAdvancedTargetProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IPrismAdvancedTargetProxy obj) {
    return GetCPtr(obj);
  }

  ~IPrismAdvancedTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// Guarded by the lock and the zero-handle test, so repeated calls and the finalizer do not
  /// delete twice.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Clearing the shared flag here means ITargetProxy's Dispose will not treat the object
          // as owned.
          swigCMemOwn = false;
          NativeBindings.delete_IPrismAdvancedTargetProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual TargetStateProxy getState() {
    // State is read fresh from native each time. An int with no named member still casts to
    // TargetStateProxy.
    TargetStateProxy ret = (TargetStateProxy)NativeBindings.IPrismAdvancedTargetProxy_getState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Returns a fresh list on every call, or null if native yields a zero pointer.
  /// </summary>
  public virtual WorkingModeVector listSupportedWorkingModes() {
    global::System.IntPtr cPtr = NativeBindings.IPrismAdvancedTargetProxy_listSupportedWorkingModes(swigCPtr);
    // The vector owns the native list it wraps and deletes it on disposal or finalization.
    WorkingModeVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new WorkingModeVector(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual WorkingModeProxy getWorkingMode() {
    // As with getState, the cast does not check that the value is a defined WorkingModeProxy.
    WorkingModeProxy ret = (WorkingModeProxy)NativeBindings.IPrismAdvancedTargetProxy_getWorkingMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setWorkingMode(WorkingModeProxy workingMode) {
    // Not checked here against listSupportedWorkingModes. Rejection can only come back as the
    // exception thrown below.
    NativeBindings.IPrismAdvancedTargetProxy_setWorkingMode(swigCPtr, (int)workingMode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
