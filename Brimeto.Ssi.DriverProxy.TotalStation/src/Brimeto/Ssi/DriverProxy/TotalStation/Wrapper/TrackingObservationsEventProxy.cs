/*
 * Wraps a native event that carries a TSObservationContainerProxy and, optionally, an
 * InvalidTrackingObservationsExceptionProxy. One constructor supplies both parts and the other
 * supplies only the container; both create a native event owned by this wrapper. The getters wrap
 * pointers returned by the native event without taking ownership, and getException yields null
 * when the native side returns a zero pointer. After each native call, any exception the native
 * side left pending is rethrown.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class TrackingObservationsEventProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for events this wrapper created; it decides whether Dispose deletes the native
  /// event.
  /// </summary>
  protected bool swigCMemOwn;

  internal TrackingObservationsEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetTrackingObservationsHandle(TrackingObservationsEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TrackingObservationsEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TrackingObservationsEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    if (this == obj)
      return true;
    TrackingObservationsEventProxy p = obj as TrackingObservationsEventProxy;
    if (p == null)
      return false;
    // Only the native addresses are compared, so two wrappers of one native event are equal even
    // when their ownership flags differ.
    return ((TrackingObservationsEventProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    // The hash is the native address narrowed to int, which matches Equals because equal addresses
    // give equal hashes.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public TrackingObservationsEventProxy(TSObservationContainerProxy observationContainer, InvalidTrackingObservationsExceptionProxy exception) : this(NativeBindings.new_TrackingObservationsEventProxy__SWIG_0(TSObservationContainerProxy.GetHandle(observationContainer), InvalidTrackingObservationsExceptionProxy.GetCPtr(exception)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TrackingObservationsEventProxy(TSObservationContainerProxy observationContainer) : this(NativeBindings.new_TrackingObservationsEventProxy__SWIG_1(TSObservationContainerProxy.GetHandle(observationContainer)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TSObservationContainerProxy getObservationContainer() {
    // Passing false means disposing the returned container wrapper does not delete the native
    // container.
    TSObservationContainerProxy ret = new TSObservationContainerProxy(NativeBindings.TrackingObservationsEventProxy_getObservationContainer(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TSObservationContainerProxy getObservationContainerNoThrow() {
    // This is the same non-owning wrap as getObservationContainer; the two differ only in which
    // native entry point they call.
    TSObservationContainerProxy ret = new TSObservationContainerProxy(NativeBindings.TrackingObservationsEventProxy_getObservationContainerNoThrow(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public InvalidTrackingObservationsExceptionProxy getException() {
    IntPtr cPtr = NativeBindings.TrackingObservationsEventProxy_getException(swigCPtr);
    // A zero pointer is returned as null instead of as a wrapper around nothing. A non-zero
    // pointer is wrapped without ownership.
    InvalidTrackingObservationsExceptionProxy ret = (cPtr == IntPtr.Zero) ? null : new InvalidTrackingObservationsExceptionProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
