/*
 * Wraps a native collimation error calibration container and lets callers obtain one from a
 * general ICalibrationContainerProxy through getCollimationErrorCalibration. Lifetime follows the
 * shared pattern: an owning proxy deletes its native object once, on Dispose or finalization, and
 * a non-owning one only drops its pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class ICollimationErrorCalibrationProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy {
  /// <summary>
  /// Pointer to the derived native object, kept separately from the upcast pointer the base holds.
  /// </summary>
  private HandleRef swigCPtr;

  internal new static HandleRef HandleOf(ICollimationErrorCalibrationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICollimationErrorCalibrationProxy() {  Dispose();  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICollimationErrorCalibration(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICollimationErrorCalibrationProxy) {
      equal = (swigCPtr.Handle.ToInt64() == ((ICollimationErrorCalibrationProxy)obj).swigCPtr.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    // In a 64-bit process the high 32 bits of the address are dropped, so distinct objects can
    // share a hash, but equal ones never differ.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public static ICollimationErrorCalibrationProxy getCollimationErrorCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy iObj) {
    IntPtr cPtr = NativeBindings.getCollimationErrorCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy.getCPtr(iObj));
    // Ownership is false, so the returned proxy never deletes the container, even when disposed or
    // finalized.
    ICollimationErrorCalibrationProxy ret = (cPtr == IntPtr.Zero) ? null : new ICollimationErrorCalibrationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  internal ICollimationErrorCalibrationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICollimationErrorCalibration_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
}

}
