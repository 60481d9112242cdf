/*
 * Wraps a native observation that provides a slope distance, layered on the observation base with
 * its own pointer. Its accessor returns the native value or rethrows a pending native exception.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDistanceObservationProxy : ITSObservationProxy {
  private HandleRef swigCPtr;

  internal IDistanceObservationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IDistanceObservationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle, so native code sees a null pointer.
  /// </summary>
  internal static HandleRef GetCPtr(IDistanceObservationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IDistanceObservationProxy() {
    Dispose();
  }

  /// <summary>
  /// Only the owning wrapper deletes the native object. Clearing the flag first makes the base
  /// Dispose, and any repeat call, skip the delete.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDistanceObservationProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal = false;
    if (obj is IDistanceObservationProxy)
      equal = (((IDistanceObservationProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getSlopeDistance() {
    // The native exception state is checked after the call and before the value is handed back.
    double ret = NativeBindings.IDistanceObservationProxy_getSlopeDistance(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
