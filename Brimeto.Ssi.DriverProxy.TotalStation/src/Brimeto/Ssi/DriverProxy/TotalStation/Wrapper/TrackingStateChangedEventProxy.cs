/*
 * Wraps a native tracking-state-changed event holding one TrackingStateProxy value. The state is
 * passed to native code as an int and cast back to the enum when read, and any pending native
 * exception is rethrown after each call. The wrapper owns native events it creates itself and
 * deletes them in Dispose, which the finalizer also calls.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class TrackingStateChangedEventProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TrackingStateChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetTrackingStateChangedHandle(TrackingStateChangedEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TrackingStateChangedEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TrackingStateChangedEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Runs even when the handle was already zero, so finalization is suppressed on every Dispose
      // call.
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    if (this == obj)
      return true;
    TrackingStateChangedEventProxy p = obj as TrackingStateChangedEventProxy;
    if (p == null)
      return false;
    return ((TrackingStateChangedEventProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The chained constructor runs first, so if native code reports an error, the owned pointer is
  /// already stored before the exception is thrown from this body.
  /// </summary>
  public TrackingStateChangedEventProxy(TrackingStateProxy trackingState) : this(NativeBindings.new_TrackingStateChangedEventProxy(Convert.ToInt32(trackingState)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TrackingStateProxy getTrackingState() {
    TrackingStateProxy ret = (TrackingStateProxy)NativeBindings.TrackingStateChangedEventProxy_getTrackingState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
