/*
 * Wraps a native tracking-observation exception that carries four diagnostic flags along with the
 * message and error code held by SsiExceptionProxy. Each flag accessor queries the native object
 * on every call. Disposal releases this level's handle and then the base's, and equality is
 * decided by native address.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class InvalidTrackingObservationsExceptionProxy : Common.Wrapper.SsiExceptionProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base is built over the upcast pointer with the same ownership flag. This level keeps the
  /// original pointer for its own flag queries.
  /// </summary>
  internal InvalidTrackingObservationsExceptionProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.InvalidTrackingObservationsExceptionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(InvalidTrackingObservationsExceptionProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~InvalidTrackingObservationsExceptionProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_InvalidTrackingObservationsExceptionProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      // The base Dispose runs inside this lock after this level's handle is cleared, so the base
      // then deals with its own pointer.
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null || obj as InvalidTrackingObservationsExceptionProxy == null)
      return false;
    return ((InvalidTrackingObservationsExceptionProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle;
  }

  public override int GetHashCode() {
    // Derived from the same native address that Equals compares, so wrappers that are equal give
    // the same hash.
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Creates a new native exception from the four flags, the message and the error code, owned by
  /// this wrapper. A pending native exception from the creation is thrown out of the constructor.
  /// </summary>
  public InvalidTrackingObservationsExceptionProxy(bool isTiltOutOfRange, bool isWrongTargetDistance, bool isTargetLostOnMeasurement, bool multipleReflectiveObjectsDetected, string msg, int errorCode) : this(NativeBindings.new_InvalidTrackingObservationsExceptionProxy(isTiltOutOfRange, isWrongTargetDistance, isTargetLostOnMeasurement, multipleReflectiveObjectsDetected, msg, errorCode), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public bool isTiltOutOfRange() {
    // The flag is not cached; each call reads it from the native object.
    bool ret = NativeBindings.InvalidTrackingObservationsExceptionProxy_isTiltOutOfRange(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public bool isWrongTargetDistance() {
    bool ret = NativeBindings.InvalidTrackingObservationsExceptionProxy_isWrongTargetDistance(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public bool isTargetLostOnMeasurement() {
    bool ret = NativeBindings.InvalidTrackingObservationsExceptionProxy_isTargetLostOnMeasurement(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public bool multipleReflectiveObjectsDetected() {
    bool ret = NativeBindings.InvalidTrackingObservationsExceptionProxy_multipleReflectiveObjectsDetected(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Creates a separate native copy owned by the new wrapper. A null copyMe reaches the native side
  /// as a zero handle through GetCPtr.
  /// </summary>
  public InvalidTrackingObservationsExceptionProxy(InvalidTrackingObservationsExceptionProxy copyMe) : this(NativeBindings.new_InvalidTrackingObservationsExceptionProxy(InvalidTrackingObservationsExceptionProxy.GetCPtr(copyMe)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }
}
}
