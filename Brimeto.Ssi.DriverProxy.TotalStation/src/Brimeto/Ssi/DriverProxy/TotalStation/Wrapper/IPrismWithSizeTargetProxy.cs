// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Wraps a native prism target that carries a size, exposing that size through a getter and setter
/// on top of the inherited ITargetProxy members.
/// </summary>
public class IPrismWithSizeTargetProxy : ITargetProxy {
  /// <summary>
  /// Derived-typed native pointer used by the size calls below, which need this class's view of the
  /// object rather than the base's converted one.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted by IPrismWithSizeTargetProxy_SWIGUpcast, while this
  /// class keeps the unconverted pointer for its own entry points.
  /// </summary>
  internal IPrismWithSizeTargetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IPrismWithSizeTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null wrappers become a zero handle, so native code sees a null pointer rather than managed
  /// code throwing.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IPrismWithSizeTargetProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Same handle as GetCPtr under the lower-case name.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IPrismWithSizeTargetProxy obj) {
    return GetCPtr(obj);
  }

  /// <summary>
  /// Covers wrappers that were never disposed; Dispose decides whether anything native is freed.
  /// </summary>
  ~IPrismWithSizeTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// Frees the sized prism target once when owned; a second call sees the zero handle and does
  /// nothing native.
  /// </summary>
  public override void Dispose() {
    // Serializes Dispose against the finalizer so the owned object cannot be deleted twice.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // A wrapper made with cMemoryOwn false never deletes; it only forgets the pointer.
        if (swigCMemOwn) {
          // Clearing the flag before the call keeps a failing delete from being retried by a later
          // Dispose.
          swigCMemOwn = false;
          NativeBindings.delete_IPrismWithSizeTargetProxy(swigCPtr);
        }
        // After this, getTargetSize and setTargetSize would pass a null pointer to native code.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Suppressed because the native release has already run.
      global::System.GC.SuppressFinalize(this);
      // Base cleanup runs last with the shared ownership flag already cleared.
      base.Dispose();
    }
  }

  /// <summary>
  /// Reads the size in native code; errors raised there come back through
  /// NativeBindings.ExceptionState and are rethrown here, so the returned number is used only when
  /// nothing is pending.
  /// </summary>
  public virtual double getTargetSize() {
    double ret = NativeBindings.IPrismWithSizeTargetProxy_getTargetSize(swigCPtr);
    // This check has to come after the native call and before returning, otherwise a failed read
    // would hand back whatever value the native side returned, unnoticed.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Passes the size straight to native code with no range check here, so any limit on the value is
  /// enforced natively and surfaces as the pending exception below.
  /// </summary>
  public virtual void setTargetSize(double targetSize) {
    NativeBindings.IPrismWithSizeTargetProxy_setTargetSize(swigCPtr, targetSize);
    // Without this check a rejected size would look like a successful set to the caller.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
