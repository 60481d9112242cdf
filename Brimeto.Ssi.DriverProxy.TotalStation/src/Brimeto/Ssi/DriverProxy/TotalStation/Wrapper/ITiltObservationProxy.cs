/*
 * Exposes a native tilt observation as a subclass of the total station observation proxy, reading
 * its trunnion and sighting values. The constructor gives the base an upcast pointer and keeps the
 * original in swigCPtr, which both getters pass to NativeBindings. Each getter reads the value
 * first and then rethrows any exception that the native side left pending, so a failed read throws
 * instead of returning its value.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ITiltObservationProxy : ITSObservationProxy {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  internal ITiltObservationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITiltObservationProxy_SWIGSmartPtrUpcast(cPtr), cMemoryOwn) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets a possibly null proxy be passed to native calls; null becomes a zero handle.
  /// </summary>
  internal static HandleRef GetObservationHandle(ITiltObservationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITiltObservationProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // Deletes only when this wrapper owns the memory. Its own flag is cleared before the call so
      // the delete runs at most once, and the base still releases its upcast pointer.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwnDerived) {
        swigCMemOwnDerived = false;
        NativeBindings.delete_ITiltObservationProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITiltObservationProxy) {
      ITiltObservationProxy ilsObj = (ITiltObservationProxy)obj;
      // Equality is identity of the native object: two separately created wrappers are equal when
      // their pointers match.
      equal = (ilsObj.swigCPtr.Handle == this.swigCPtr.Handle);
    }
    return equal;
  }

  public override int GetHashCode() {
    // Casting the 64-bit address to int keeps its low 32 bits.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getTrunnion() {
    double ret = NativeBindings.ITiltObservationProxy_getTrunnion(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getSighting() {
    double ret = NativeBindings.ITiltObservationProxy_getSighting(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
