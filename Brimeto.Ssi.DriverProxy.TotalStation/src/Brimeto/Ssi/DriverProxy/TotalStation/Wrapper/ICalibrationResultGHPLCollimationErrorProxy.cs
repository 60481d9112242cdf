/*
 * Exposes a native calibration result that holds a GHPL collimation error, returned as an
 * IGreenHighPowerLaserCollimationErrorProxy. Pointer handling matches the other result proxies:
 * the base class receives the upcast pointer, this class holds the derived pointer, and each
 * native call is followed by a pending-exception check.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class ICalibrationResultGHPLCollimationErrorProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy {
  private HandleRef swigCPtr;

  internal new static HandleRef HandleOf(ICalibrationResultGHPLCollimationErrorProxy obj) {
    // A null proxy maps to a zero handle, so native calls receive a null pointer instead of a
    // NullReferenceException being raised here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICalibrationResultGHPLCollimationErrorProxy() {  Dispose();  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Only an owning proxy deletes the native object; non-owning ones, such as those made by
        // the getters here, just drop their pointer.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICalibrationResultGHPLCollimationError(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICalibrationResultGHPLCollimationErrorProxy) {
      equal = (swigCPtr.Handle.ToInt64() == ((ICalibrationResultGHPLCollimationErrorProxy)obj).swigCPtr.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    // Truncates the 64-bit address to int, e.g. 0x100000010 hashes to 0x10; equal addresses still
    // give equal hashes, which matches Equals.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual IGreenHighPowerLaserCollimationErrorProxy getGHPLCollimationError() {
    IntPtr cPtr = NativeBindings.ICalibrationResultGHPLCollimationError_getGHPLCollimationError(swigCPtr);
    IGreenHighPowerLaserCollimationErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new IGreenHighPowerLaserCollimationErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ICalibrationResultGHPLCollimationErrorProxy getCalibrationResultGHPLCollimationError(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy iObj) {
    // Converts a general calibration result into this type natively; a zero pointer from the
    // native side yields null rather than a proxy.
    IntPtr cPtr = NativeBindings.getCalibrationResultGHPLCollimationError(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy.getCPtr(iObj));
    ICalibrationResultGHPLCollimationErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ICalibrationResultGHPLCollimationErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  internal ICalibrationResultGHPLCollimationErrorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICalibrationResultGHPLCollimationError_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
}

}
