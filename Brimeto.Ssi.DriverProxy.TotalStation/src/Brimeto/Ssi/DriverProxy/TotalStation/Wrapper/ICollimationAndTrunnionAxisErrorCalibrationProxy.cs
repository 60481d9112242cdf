/*
 * Wraps a native calibration container for collimation and trunnion axis error calibration. Apart
 * from lifetime and identity handling, its one entry point is the static
 * getCollimationAndTrunnionAxisErrorCalibration. That method passes a general container's native
 * pointer to NativeBindings and wraps the result without taking ownership, so disposing the
 * wrapper leaves the native object in place.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class ICollimationAndTrunnionAxisErrorCalibrationProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy {
  private HandleRef swigCPtr;

  internal new static HandleRef HandleOf(ICollimationAndTrunnionAxisErrorCalibrationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICollimationAndTrunnionAxisErrorCalibrationProxy() {  Dispose();  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // swigCMemOwn comes from the base class; it is cleared before the delete so the delete
        // runs at most once.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICollimationAndTrunnionAxisErrorCalibration(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICollimationAndTrunnionAxisErrorCalibrationProxy) {
      // Compares raw native addresses, so a disposed proxy, whose handle is zero, equals any other
      // disposed proxy of this type.
      equal = (swigCPtr.Handle.ToInt64() == ((ICollimationAndTrunnionAxisErrorCalibrationProxy)obj).swigCPtr.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public static ICollimationAndTrunnionAxisErrorCalibrationProxy getCollimationAndTrunnionAxisErrorCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy iObj) {
    IntPtr cPtr = NativeBindings.getCollimationAndTrunnionAxisErrorCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy.getCPtr(iObj));
    // The exception check comes after the wrapper is built, so a native failure still throws
    // rather than returning a proxy.
    ICollimationAndTrunnionAxisErrorCalibrationProxy ret = (cPtr == IntPtr.Zero) ? null : new ICollimationAndTrunnionAxisErrorCalibrationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  internal ICollimationAndTrunnionAxisErrorCalibrationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICollimationAndTrunnionAxisErrorCalibration_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
}

}
