/*
 * Wraps a native calibration result that holds a collimation error so managed code can reach it
 * through NativeBindings. The base proxy keeps the upcast pointer and this class keeps the derived
 * one. Accessors wrap returned pointers in non-owning proxies, then rethrow any exception the
 * native side left pending.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class ICalibrationResultCollimationErrorProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy {
  /// <summary>
  /// Derived-type native pointer; it becomes zero once disposed, and both Dispose and the hash
  /// depend on that value.
  /// </summary>
  private HandleRef swigCPtr;

  internal new static HandleRef HandleOf(ICalibrationResultCollimationErrorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICalibrationResultCollimationErrorProxy() {  Dispose();  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Clearing the ownership flag before the delete means a second Dispose, including the
        // finalizer's, never frees the native object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICalibrationResultCollimationError(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICalibrationResultCollimationErrorProxy) {
      // Equality is by native address, so two proxies wrapping the same native object compare
      // equal.
      equal = (swigCPtr.Handle.ToInt64() == ((ICalibrationResultCollimationErrorProxy)obj).swigCPtr.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual ICollimationErrorProxy getCollimationError() {
    IntPtr cPtr = NativeBindings.ICalibrationResultCollimationError_getCollimationError(swigCPtr);
    // Wrapped with ownership false, so disposing the returned proxy never deletes the native
    // collimation error.
    ICollimationErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ICollimationErrorProxy(cPtr, false);
    // This check comes after wrapping, so a pending native exception discards the wrapper and
    // surfaces as a managed throw.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ICalibrationResultCollimationErrorProxy getCalibrationResultCollimationError(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy iObj) {
    IntPtr cPtr = NativeBindings.getCalibrationResultCollimationError(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy.getCPtr(iObj));
    ICalibrationResultCollimationErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ICalibrationResultCollimationErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  internal ICalibrationResultCollimationErrorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICalibrationResultCollimationError_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
}

}
