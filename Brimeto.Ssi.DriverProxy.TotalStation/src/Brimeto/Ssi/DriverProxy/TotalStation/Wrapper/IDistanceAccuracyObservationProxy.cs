/*
 * Wraps a native observation that carries a slope distance accuracy, built on the observation base
 * through an upcast pointer. Its one accessor reads the value natively and rethrows any pending
 * native exception.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDistanceAccuracyObservationProxy : ITSObservationProxy {
  private HandleRef swigCPtr;

  internal IDistanceAccuracyObservationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IDistanceAccuracyObservationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper gives a zero handle, which the native call receives as a null pointer.
  /// </summary>
  internal static HandleRef GetCPtr(IDistanceAccuracyObservationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IDistanceAccuracyObservationProxy() {
    Dispose();
  }

  /// <summary>
  /// The owned native object is deleted here before the base disposes, and clearing the shared flag
  /// keeps the base from deleting it a second time.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDistanceAccuracyObservationProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal = false;
    if (obj is IDistanceAccuracyObservationProxy)
      equal = (((IDistanceAccuracyObservationProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getSlopeDistanceAccuracy() {
    // The result is read first, and it is returned only if no native exception is pending.
    double ret = NativeBindings.IDistanceAccuracyObservationProxy_getSlopeDistanceAccuracy(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
