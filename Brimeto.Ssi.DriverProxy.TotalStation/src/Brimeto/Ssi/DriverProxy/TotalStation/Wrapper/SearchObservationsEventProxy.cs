/*
 * Wraps a native search-observations event that is built from an observation container and can
 * hand that container back. The constructor passes the container's handle to NativeBindings.la and
 * takes ownership of the result. Dispose, also run by the finalizer, passes an owned pointer to
 * NativeBindings.lb once and then zeroes the handle.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class SearchObservationsEventProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchObservationsEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(SearchObservationsEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchObservationsEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.lb(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal;

    if (obj == null) return false;
    SearchObservationsEventProxy other = obj as SearchObservationsEventProxy;
    if (other == null) return false;
    equal = (other.swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public SearchObservationsEventProxy(TSObservationContainerProxy observation) : this(NativeBindings.la(TSObservationContainerProxy.GetHandle(observation)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TSObservationContainerProxy getObservation() {
    // The result is wrapped with ownership false, so the returned proxy is marked as not owning
    // its pointer. Each call makes a new wrapper, and these compare equal whenever
    // NativeBindings.lc returns the same pointer.
    TSObservationContainerProxy ret = new TSObservationContainerProxy(NativeBindings.lc(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
