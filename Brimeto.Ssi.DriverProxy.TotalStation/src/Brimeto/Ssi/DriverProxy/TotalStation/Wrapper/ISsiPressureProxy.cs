/*
 * Reads one pressure value from a native interface. getSsiPressure queries a generic
 * ISsiInterfaceProxy and returns a non-owning wrapper, or null when the native side returns no
 * pointer; getPressure then passes the handle and rethrows any exception left pending in
 * NativeBindings.ExceptionState.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiPressureProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  internal ISsiPressureProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiPressureProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiPressureProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiPressureProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // The handle is zero after the first Dispose, so repeated calls skip the delete and only
      // reach base.Dispose.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiPressureProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null || !(obj is ISsiPressureProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((ISsiPressureProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode(){
    return (int)((Int64)swigCPtr.Handle);
  }

  public virtual double getPressure() {
    // The wrapper stores nothing; each call goes to the native side for the value.
    double ret = NativeBindings.ISsiPressureProxy_getPressure(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISsiPressureProxy getSsiPressure(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiPressureProxy_getSsiPressure(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // A zero pointer means iObj lacks this interface and gives null; otherwise ownership is false,
    // so Dispose leaves the native object alone.
    ISsiPressureProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiPressureProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
