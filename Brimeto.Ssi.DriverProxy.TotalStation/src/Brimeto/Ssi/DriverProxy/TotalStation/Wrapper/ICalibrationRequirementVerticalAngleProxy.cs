/*
 * Wraps a native calibration requirement that gives a minimum and maximum vertical angle. The
 * wrapper holds its own native pointer while the shared requirement base class holds an upcast
 * one. Dispose frees the derived pointer and then calls the base. The static getter converts a
 * general requirement into this type, or returns null when the native lookup yields no match.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ICalibrationRequirementVerticalAngleProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationRequirementProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Ownership of the derived pointer, kept apart from the base class's flag.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base gets the upcast pointer along with the same ownership flag, so each level frees its
  /// own pointer.
  /// </summary>
  internal ICalibrationRequirementVerticalAngleProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICalibrationRequirementVerticalAngleProxy_SWIGSmartPtrUpcast(cPtr), cMemoryOwn) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }
	
  internal static System.Runtime.InteropServices.HandleRef GetHandleRef(ICalibrationRequirementVerticalAngleProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICalibrationRequirementVerticalAngleProxy() {
    Dispose();
  }

  /// <summary>
  /// Zeroing the handle after the delete makes repeated calls skip it, and base.Dispose runs last
  /// so the base pointer outlives the derived one.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          NativeBindings.delete_ICalibrationRequirementVerticalAngleProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Compares native addresses, and only against other vertical-angle wrappers.
  /// </summary>
  public override bool Equals(object obj) {
    if (obj is ICalibrationRequirementVerticalAngleProxy) {
      bool equal = (((ICalibrationRequirementVerticalAngleProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
      return (equal);
    }

    return false;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Each getter reads the value from native code and then throws any exception recorded during
  /// that call.
  /// </summary>
  public virtual double getVerticalAngleMin() {
    double ret = NativeBindings.ICalibrationRequirementVerticalAngleProxy_getVerticalAngleMin(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getVerticalAngleMax() {
    double ret = NativeBindings.ICalibrationRequirementVerticalAngleProxy_getVerticalAngleMax(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// A zero pointer gives null; otherwise the wrapper does not own the native object, so its
  /// Dispose leaves that object in place.
  /// </summary>
  public static ICalibrationRequirementVerticalAngleProxy getCalibrationRequirementVerticalAngle(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationRequirementProxy iObj) {
    IntPtr cPtr = NativeBindings.getCalibrationRequirementVerticalAngle(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationRequirementProxy.getCPtr(iObj));
    ICalibrationRequirementVerticalAngleProxy ret = (cPtr == IntPtr.Zero) ? null : new ICalibrationRequirementVerticalAngleProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
