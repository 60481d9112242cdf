/*
 * Wraps a native tilt-state-changed event that holds one TiltStateProxy value. The state crosses
 * the native boundary as an int: it is converted on construction and cast back in getTiltState.
 * After each native call, any pending native exception is rethrown. Ownership, disposal, equality
 * and hashing all work on the wrapped native pointer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class TiltStateChangedEventProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TiltStateChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper reachable while a native call that received the handle is
    // running, so the finalizer cannot delete the pointer mid-call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetTiltStateChangedHandle(TiltStateChangedEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TiltStateChangedEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zero handle means the wrapper is already disposed or was never bound. Repeated Dispose
      // calls, including the finalizer's, then do nothing beyond suppressing finalization.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TiltStateChangedEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    if (this == obj)
      return true;
    TiltStateChangedEventProxy p = obj as TiltStateChangedEventProxy;
    if (p == null)
      return false;
    return ((TiltStateChangedEventProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Convert.ToInt32 passes the enum's underlying value, and the new native event is owned by this
  /// wrapper.
  /// </summary>
  public TiltStateChangedEventProxy(TiltStateProxy state) : this(NativeBindings.new_TiltStateChangedEventProxy(Convert.ToInt32(state)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TiltStateProxy getTiltState() {
    TiltStateProxy ret = (TiltStateProxy)NativeBindings.TiltStateChangedEventProxy_getTiltState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
