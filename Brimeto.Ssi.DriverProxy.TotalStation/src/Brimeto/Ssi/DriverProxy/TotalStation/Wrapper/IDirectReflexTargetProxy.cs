/*
 * Wraps a native direct-reflex target and switches its laser pointer on or off, forwarding each
 * call to NativeBindings and rethrowing any exception the binding leaves pending. It sits between
 * ITargetProxy and the advanced and high-power laser proxies: each of those subclasses passes its
 * upcast pointer here, and this class passes a further upcast to ITargetProxy.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDirectReflexTargetProxy : ITargetProxy {
  private HandleRef swigCPtr;

  internal IDirectReflexTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGIDirectReflexTargetProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);

  }

  /// <summary>
  /// A null proxy maps to a zero handle, so callers can pass null without a managed null
  /// dereference.
  /// </summary>
  internal static HandleRef GetTargetHandle(IDirectReflexTargetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

 ~IDirectReflexTargetProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDirectReflexTargetProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IDirectReflexTargetProxy)
      equal = (((IDirectReflexTargetProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual void setLaserPointerActive(bool activeState) {
    NativeBindings.IDirectReflexTargetProxy_setLaserPointerActive(swigCPtr, activeState);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The state is read from the native object on each call; nothing is cached on the managed side.
  /// </summary>
  public virtual bool getLaserPointerActive() {
    bool ret = NativeBindings.IDirectReflexTargetProxy_getLaserPointerActive(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
