/*
 * Wraps a native turning-state-changed event that carries one TurningStateProxy value: the
 * constructor passes the state to native code as an int, and getTurningState reads it back and
 * casts it. Lifetime, equality by native handle and pending-exception checks work as in the other
 * wrappers.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class TurningStateChangedEventProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TurningStateChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(TurningStateChangedEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TurningStateChangedEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        // Ownership is cleared before the native delete so that a second Dispose, such as the one
        // from the finalizer, does nothing, and SuppressFinalize keeps the finalizer from running
        // after an explicit Dispose.
        swigCMemOwn = false;
        NativeBindings.delete_TurningStateChangedEventProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
      bool equal = false;
      if (obj is TurningStateChangedEventProxy)
          equal = (((TurningStateChangedEventProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      return equal;
  }

  public override int GetHashCode() {
      return (int)this.swigCPtr.Handle.ToInt64();
  }


  public TurningStateChangedEventProxy(TurningStateProxy turningState) : this(NativeBindings.new_TurningStateChangedEventProxy((int)turningState), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TurningStateProxy getTurningState() {
    TurningStateProxy ret = (TurningStateProxy)NativeBindings.TurningStateChangedEventProxy_getTurningState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
