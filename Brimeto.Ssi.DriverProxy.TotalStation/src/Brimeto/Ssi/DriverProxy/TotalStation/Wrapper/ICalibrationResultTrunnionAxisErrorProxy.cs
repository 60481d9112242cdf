/*
 * Gives managed access to a native calibration result that holds a trunnion axis error, using the
 * same ownership and exception pattern as the collimation result proxies. getTrunnionAxisError
 * returns a non-owning ITrunnionAxisErrorProxy. getCalibrationResultTrunnionAxisError turns a
 * general result proxy into this type, or returns null when the native call yields no pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class ICalibrationResultTrunnionAxisErrorProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy {
  private HandleRef swigCPtr;

  internal new static HandleRef HandleOf(ICalibrationResultTrunnionAxisErrorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs Dispose so an owned native object is still freed if no caller disposed the proxy.
  /// </summary>
  ~ICalibrationResultTrunnionAxisErrorProxy() {  Dispose();  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICalibrationResultTrunnionAxisError(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Dispose has already done the finalizer's work, so the finalizer is suppressed before the
      // base class releases its own pointer.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICalibrationResultTrunnionAxisErrorProxy) {
      equal = (swigCPtr.Handle.ToInt64() == ((ICalibrationResultTrunnionAxisErrorProxy)obj).swigCPtr.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual ITrunnionAxisErrorProxy getTrunnionAxisError() {
    IntPtr cPtr = NativeBindings.ICalibrationResultTrunnionAxisError_getTrunnionAxisError(swigCPtr);
    ITrunnionAxisErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ITrunnionAxisErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ICalibrationResultTrunnionAxisErrorProxy getCalibrationResultTrunnionAxisError(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy iObj) {
    IntPtr cPtr = NativeBindings.getCalibrationResultTrunnionAxisError(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationResultProxy.getCPtr(iObj));
    ICalibrationResultTrunnionAxisErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ICalibrationResultTrunnionAxisErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  internal ICalibrationResultTrunnionAxisErrorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICalibrationResultTrunnionAxisError_SWIGUpcast(cPtr), cMemoryOwn) {
    // HandleRef ties the pointer to this proxy, so the proxy cannot be collected, and the native
    // object freed, while a native call is still using it.
    swigCPtr = new HandleRef(this, cPtr);
  }
}

}
