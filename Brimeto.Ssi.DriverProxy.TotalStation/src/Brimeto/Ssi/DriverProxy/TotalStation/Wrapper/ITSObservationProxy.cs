/*
 * Wraps a native total-station observation behind a managed handle that may or may not own the
 * native object. Each instance method passes the stored handle to NativeBindings, then turns any
 * error the native side left in ExceptionState into a thrown managed exception before returning.
 * The static get...Observation methods convert a general observation into one specific kind of
 * observation. They return null when native code yields a zero pointer, and otherwise wrap the
 * result without ownership. Disposal deletes the native object only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ITSObservationProxy : IDisposable {
  /// <summary>
  /// Native pointer paired with this wrapper; HandleRef keeps the wrapper reachable until a native
  /// call using it returns. It is reset to zero on Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; it is cleared before deletion so a later
  /// Dispose or the finalizer cannot delete it twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal ITSObservationProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ITSObservationProxy obj) {
    // A null wrapper maps to a zero handle, so the static getters below can accept null and hand
    // it to native code.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITSObservationProxy() {
    // Reached only when Dispose was never called, because Dispose suppresses finalization.
    Dispose();
  }

  public virtual void Dispose() {
    // The lock serialises Dispose with the finalizer and other callers; the zero-handle check
    // makes repeated calls no-ops.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITSObservationProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITSObservationProxy) {
      HandleRef otherHandleRef = ((ITSObservationProxy)obj).swigCPtr; 
      // Equality means the same native pointer, so two wrappers around one native object are equal
      // even if only one owns it, and all disposed wrappers compare equal because their handles
      // are zero.
      if (this.swigCPtr.Handle.ToInt64() ==  otherHandleRef.Handle.ToInt64())
        equal = true;
    }
    return equal;
  }

  public override int GetHashCode() {
    // The 64-bit pointer is truncated to int; wrappers equal under Equals still get the same hash.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual TSObservationTypeProxy getObservationType() {
    int ret = NativeBindings.ITSObservationProxy_getObservationType(swigCPtr);
    // Errors raised in native code are stored in ExceptionState instead of crossing the boundary;
    // this check rethrows them here.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // A plain int cast, so a native value with no matching enum member passes through unchanged.
    return (TSObservationTypeProxy)ret;
  }

  public virtual ITSObservationProxy clone() {
    // The clone is wrapped with ownership, so the returned wrapper deletes the cloned native
    // object on Dispose or finalization.
    ITSObservationProxy ret = new ITSObservationProxy(NativeBindings.ITSObservationProxy_clone(swigCPtr), true);
    // The check runs after the owning wrapper is built, so on error the thrown exception replaces
    // the return value.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IAngleAccuracyObservationProxy getAngleAccuracyObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getAngleAccuracyObservation(ITSObservationProxy.GetHandle(iObj));
    // The wrapper does not own the pointer, so disposing it leaves the native object alone.
    IAngleAccuracyObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new IAngleAccuracyObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IAngleObservationProxy getAngleObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getAngleObservation(ITSObservationProxy.GetHandle(iObj));
    // The same zero-to-null and non-owning pattern as the getter above.
    IAngleObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new IAngleObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IAnglePrecisionObservationProxy getAnglePrecisionObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getAnglePrecisionObservation(ITSObservationProxy.GetHandle(iObj));
    IAnglePrecisionObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new IAnglePrecisionObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IDistanceAccuracyObservationProxy getDistanceAccuracyObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getDistanceAccuracyObservation(ITSObservationProxy.GetHandle(iObj));
    // A zero pointer from native code gives null; any other pointer is wrapped without ownership.
    IDistanceAccuracyObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new IDistanceAccuracyObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IDistanceObservationProxy getDistanceObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getDistanceObservation(ITSObservationProxy.GetHandle(iObj));
    IDistanceObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new IDistanceObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IDistancePrecisionObservationProxy getDistancePrecisionObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getDistancePrecisionObservation(ITSObservationProxy.GetHandle(iObj));
    IDistancePrecisionObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new IDistancePrecisionObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITiltObservationProxy getTiltObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getTiltObservation(ITSObservationProxy.GetHandle(iObj));
    // Non-owning wrapper, or null for a zero pointer.
    ITiltObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new ITiltObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITimeObservationProxy getTimeObservation(ITSObservationProxy iObj) {
    IntPtr cPtr = NativeBindings.ITSObservationProxy_getTimeObservation(ITSObservationProxy.GetHandle(iObj));
    // Non-owning wrapper, or null for a zero pointer.
    ITimeObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new ITimeObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
