/*
 * Wraps a native angle-accuracy observation through two handles: its own pointer, used for the
 * accuracy getters, and an upcast pointer that the base proxy holds. Dispose releases the derived
 * handle, then calls the base to release its own. Equality and hashing go by the native address,
 * and each getter rethrows any error the native call left pending.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

/// <summary>
///  An observation that carries horizontal and vertical angle accuracies. 
/// </summary>
public class IAngleAccuracyObservationProxy : ITSObservationProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the upcast pointer while this class keeps the original, and both take the
  /// same ownership flag.
  /// </summary>
  internal IAngleAccuracyObservationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IAngleAccuracyObservation_SWIGSmartPtrUpcast(cPtr), cMemoryOwn) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetHandle(IAngleAccuracyObservationProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IAngleAccuracyObservationProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // The derived delete runs first. It uses its own ownership flag, so the base still
      // releases its upcast pointer.
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwnDerived) {
        swigCMemOwnDerived = false;
        NativeBindings.delete_IAngleAccuracyObservation(swigCPtr);
      }
      // Zeroing the handle makes a later Dispose, such as from the finalizer, skip the native
      // delete.
      swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
  public override bool Equals(object obj) {
    if (obj == null)
    {
        return false;
    }
    bool equal = false;
    var proxy = obj as IAngleAccuracyObservationProxy;
    if (proxy != null)
    {
        IntPtr sptr = ((IAngleAccuracyObservationProxy)obj).swigCPtr.Handle;
        // Two distinct proxy objects wrapping the same native address compare equal.
        equal =                 swigCPtr.Handle.ToInt64() == sptr.ToInt64()
;
    }
    else
    {
        equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    // Equal handles give equal hashes, which keeps this consistent with Equals.
    return (int)swigCPtr.Handle.ToInt64();
  }
  

  public virtual double getHorizontalAngleAccuracy() {
    double ret = NativeBindings.IAngleAccuracyObservation_getHorizontalAngleAccuracy(swigCPtr);
    // Native errors are stored as pending and rethrown here once the call returns.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getVerticalAngleAccuracy() {
    double ret = NativeBindings.IAngleAccuracyObservation_getVerticalAngleAccuracy(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}
}
