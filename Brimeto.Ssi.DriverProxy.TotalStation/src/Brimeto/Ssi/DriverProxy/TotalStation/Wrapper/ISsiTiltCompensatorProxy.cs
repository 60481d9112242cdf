/*
 * Wraps a native tilt-compensator object so managed code can read and switch its enabled flag.
 * getSsiTiltCompensator asks the native side for this interface on a general interface object and
 * wraps a non-zero pointer without taking ownership. Each call forwards the stored handle, then
 * rethrows any exception the native side left pending.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiTiltCompensatorProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  internal ISsiTiltCompensatorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiTiltCompensatorProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ISsiTiltCompensatorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiTiltCompensatorProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before the delete, so a second Dispose, or the finalizer after an
        // explicit call, cannot free the same native object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiTiltCompensatorProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool returnValue = false;
    ISsiTiltCompensatorProxy p = obj as ISsiTiltCompensatorProxy;
    // Equality is by native address, so two wrappers over one native object compare equal.
    if (p != null)
      returnValue = ((ISsiTiltCompensatorProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    return returnValue;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual bool getEnabled() {
    bool ret = NativeBindings.ISsiTiltCompensatorProxy_getEnabled(swigCPtr);
    // The pending exception is checked after the call and before returning, so a failed read never
    // hands back a bare default value.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setEnabled(bool enabled) {
    NativeBindings.ISsiTiltCompensatorProxy_setEnabled(swigCPtr, enabled);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiTiltCompensatorProxy getSsiTiltCompensator(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.getSsiTiltCompensator(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    ISsiTiltCompensatorProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiTiltCompensatorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
