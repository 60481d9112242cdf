/*
 * Reads two numbers, carrier wave length and refractive index, from a native interface obtained
 * through getSsiPpmCorrectionParameter on a generic ISsiInterfaceProxy. Each getter passes the
 * native pointer and then rethrows any exception the native call left in
 * NativeBindings.ExceptionState. Owning instances delete their native object on Dispose or
 * finalization, while instances from the static getter are non-owning and only clear their handle.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiPpmCorrectionParameterProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  internal ISsiPpmCorrectionParameterProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiPpmCorrectionParameterProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiPpmCorrectionParameterProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiPpmCorrectionParameterProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Wrappers from getSsiPpmCorrectionParameter are non-owning, so for them this branch is
        // skipped and only the handle is cleared.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiPpmCorrectionParameterProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null || !(obj is ISsiPpmCorrectionParameterProxy)) return false;
    // Compares native addresses, so separately obtained wrappers of the same native object are
    // equal.
    return swigCPtr.Handle.ToInt64() == ((ISsiPpmCorrectionParameterProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode(){
    return (int)((Int64)swigCPtr.Handle);
  }

  public virtual double getCarrierWaveLength() {
    double ret = NativeBindings.ISsiPpmCorrectionParameterProxy_getCarrierWaveLength(swigCPtr);
    // If an exception is pending, the value just read is discarded and the exception is thrown
    // instead.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getRefractiveIndex() {
    double ret = NativeBindings.ISsiPpmCorrectionParameterProxy_getRefractiveIndex(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISsiPpmCorrectionParameterProxy getSsiPpmCorrectionParameter(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiPpmCorrectionParameterProxy_getSsiPpmCorrectionParameter(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Null when the native query returns zero, meaning iObj lacks this interface; callers must
    // check before reading values.
    ISsiPpmCorrectionParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiPpmCorrectionParameterProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
