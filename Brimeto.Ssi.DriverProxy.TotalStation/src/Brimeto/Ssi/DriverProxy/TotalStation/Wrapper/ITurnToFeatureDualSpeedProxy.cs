/*
 * Wraps a native turn-to-feature request that has separate horizontal and vertical angle speeds
 * and a maximum speed, on top of ITurnToFeatureProxy. The constructor converts the native pointer
 * with an upcast call so the base wrapper gets a pointer of its own type, while this class keeps
 * the original pointer for its own native calls. The accessors forward to NativeBindings and
 * rethrow any pending native exception.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ITurnToFeatureDualSpeedProxy : ITurnToFeatureProxy {
  /// <summary>
  /// Derived-typed pointer, kept apart from the upcast pointer handed to the base constructor.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The ownership flag goes to the base; this class declares no flag of its own and uses the
  /// inherited one.
  /// </summary>
  internal ITurnToFeatureDualSpeedProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITurnToFeatureDualSpeedProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ITurnToFeatureDualSpeedProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurnToFeatureDualSpeedProxy() {
    Dispose();
  }

  /// <summary>
  /// The inherited ownership flag is cleared before the native delete, so it is already false when
  /// base.Dispose runs.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurnToFeatureDualSpeedProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // Called inside this lock so the base wrapper also drops its handle.
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITurnToFeatureDualSpeedProxy) {
      HandleRef otherHandleRef = ((ITurnToFeatureDualSpeedProxy)obj).swigCPtr; 
      if (this.swigCPtr.Handle.ToInt64() ==  otherHandleRef.Handle.ToInt64())
        equal = true;
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getVerticalAngleSpeed() {
    double ret = NativeBindings.ITurnToFeatureDualSpeedProxy_getVerticalAngleSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setVerticalAngleSpeed(double verticalAngleSpeed) {
    // The value goes to native code without any managed check; a rejection shows up only as the
    // pending exception checked next.
    NativeBindings.ITurnToFeatureDualSpeedProxy_setVerticalAngleSpeed(swigCPtr, verticalAngleSpeed);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getHorizontalAngleSpeed() {
    double ret = NativeBindings.ITurnToFeatureDualSpeedProxy_getHorizontalAngleSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setHorizontalAngleSpeed(double horizontalAngleSpeed) {
    NativeBindings.ITurnToFeatureDualSpeedProxy_setHorizontalAngleSpeed(swigCPtr, horizontalAngleSpeed);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Only a getter is exposed for the maximum speed.
  /// </summary>
  public virtual double getMaximumSpeed() {
    double ret = NativeBindings.ITurnToFeatureDualSpeedProxy_getMaximumSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
