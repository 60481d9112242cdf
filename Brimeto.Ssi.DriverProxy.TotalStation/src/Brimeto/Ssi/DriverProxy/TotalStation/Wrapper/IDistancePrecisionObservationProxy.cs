/*
 * Wraps a native observation that reports a slope distance precision, holding its own pointer
 * while the observation base holds the upcast one. The single accessor returns the native value
 * unless a native exception is pending.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDistancePrecisionObservationProxy : ITSObservationProxy {
  private HandleRef swigCPtr;

  internal IDistancePrecisionObservationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IDistancePrecisionObservationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null argument maps to a zero handle and not to an exception.
  /// </summary>
  internal static HandleRef GetCPtr(IDistancePrecisionObservationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IDistancePrecisionObservationProxy() {
    Dispose();
  }

  /// <summary>
  /// The native object is deleted at most once: the flag is cleared before the delete, so the
  /// chained base Dispose leaves it alone.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDistancePrecisionObservationProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal = false;
    if (obj is IDistancePrecisionObservationProxy)
      equal = (((IDistancePrecisionObservationProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getSlopeDistancePrecision() {
    // A pending native exception is thrown in place of the returned value.
    double ret = NativeBindings.IDistancePrecisionObservationProxy_getSlopeDistancePrecision(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
