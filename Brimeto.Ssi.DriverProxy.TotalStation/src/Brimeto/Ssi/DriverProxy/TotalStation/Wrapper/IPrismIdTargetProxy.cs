// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// A prism target with a numeric id. The id can be read and set, and the ids the native side
/// supports can be listed.
/// </summary>
public class IPrismIdTargetProxy : ITargetProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// ITargetProxy receives the converted pointer, and this class keeps cPtr for the id calls.
  /// </summary>
  internal IPrismIdTargetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IPrismIdTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IPrismIdTargetProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IPrismIdTargetProxy obj) {
    return GetCPtr(obj);
  }

  ~IPrismIdTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// Runs under the lock, so the finalizer and an explicit call cannot both reach the delete. Later
  /// calls only forward to base.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The shared flag goes false before deleting, so ITargetProxy's Dispose sees no
          // ownership.
          swigCMemOwn = false;
          NativeBindings.delete_IPrismIdTargetProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual int getTargetId() {
    // Returns the id the native object holds, and a pending error replaces it with an exception.
    int ret = NativeBindings.IPrismIdTargetProxy_getTargetId(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setTargetId(int targetId) {
    // Not checked against listSupportedTargetIds. For example, an id missing from that list is
    // still sent, and only a native error stops it.
    NativeBindings.IPrismIdTargetProxy_setTargetId(swigCPtr, targetId);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Builds a new owning IntVector on every call, or returns null when native returns a zero
  /// pointer.
  /// </summary>
  public virtual IntVector listSupportedTargetIds() {
    global::System.IntPtr cPtr = NativeBindings.IPrismIdTargetProxy_listSupportedTargetIds(swigCPtr);
    // Owning, so disposing the vector deletes its native list. If an error is pending, the vector
    // is dropped and left for its finalizer to free.
    IntVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new IntVector(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
