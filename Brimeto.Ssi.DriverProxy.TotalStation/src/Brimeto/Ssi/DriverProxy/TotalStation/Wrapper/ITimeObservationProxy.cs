/*
 * Wraps a native time observation as a subclass of the total station observation proxy, exposing
 * getTimeUtc as a double and getTickCount as a long. The constructor passes an upcast pointer to
 * the base and keeps the original in swigCPtr for the getters and for deletion. Each getter
 * returns the native value only when no exception is pending in NativeBindings.ExceptionState;
 * otherwise it throws that exception.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ITimeObservationProxy : ITSObservationProxy {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  internal ITimeObservationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITimeObservationProxy_SWIGSmartPtrUpcast(cPtr), cMemoryOwn) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetTimeObservationHandle(ITimeObservationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// If Dispose was never called, native memory owned by this wrapper is released here when the
  /// object is collected.
  /// </summary>
  ~ITimeObservationProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // Deletes at most once, and only when owning, by its own flag, so the base still releases its
      // upcast pointer. The handle is zeroed either way.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwnDerived) {
        swigCMemOwnDerived = false;
        NativeBindings.delete_ITimeObservationProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITimeObservationProxy) {
      ITimeObservationProxy ilsObj = (ITimeObservationProxy)obj;
      // Two wrappers are equal when they hold the same native pointer.
      equal = (ilsObj.swigCPtr.Handle == this.swigCPtr.Handle);
    }
    return equal;
  }

  public override int GetHashCode() {
    // Keeps the low 32 bits of the address, so equal wrappers share a hash.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getTimeUtc() {
    double ret = NativeBindings.ITimeObservationProxy_getTimeUtc(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual long getTickCount() {
    long ret = NativeBindings.ITimeObservationProxy_getTickCount(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
