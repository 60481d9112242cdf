/*
 * Wraps a native pointer as an ITrackerCollimationErrorProxy derived from ICollimationErrorProxy,
 * with ownership-aware disposal and pointer-based equality. A static lookup turns an
 * IInstrumentErrorProxy into this type through a native call. It yields null when the native side
 * returns a zero pointer.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
public class ITrackerCollimationErrorProxy : ICollimationErrorProxy {
  private HandleRef swigCPtr;

  internal ITrackerCollimationErrorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITrackerCollimationErrorProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITrackerCollimationErrorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITrackerCollimationErrorProxy() {
    Dispose();
  }
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITrackerCollimationErrorProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
  public override bool Equals(object obj) {
    bool equal = false;
    if (!(obj is ITrackerCollimationErrorProxy)) {
      return false;
    }
    ITrackerCollimationErrorProxy instance = (ITrackerCollimationErrorProxy)obj;
      equal = (this.swigCPtr.Handle.ToInt64() == instance.swigCPtr.Handle.ToInt64());
  return equal;
  }
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public static ITrackerCollimationErrorProxy getTrackerCollimationError(IInstrumentErrorProxy iObj) {
    IntPtr cPtr = NativeBindings.ITrackerCollimationErrorProxy_getTrackerCollimationError(IInstrumentErrorProxy.getCPtr(iObj));
    // The result is wrapped with cMemoryOwn false, so its Dispose only clears the handle and never
    // deletes the native object.
    ITrackerCollimationErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ITrackerCollimationErrorProxy(cPtr, false);
    // The pending-exception check runs after the wrapper is built. If the native call recorded an
    // exception, it is thrown here instead of returning the wrapper.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}
}
