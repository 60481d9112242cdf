/*
 * Reads and sets the reticle brightness of a native device as an integer. getSsiReticle returns a
 * non-owning wrapper for a generic ISsiInterfaceProxy, or null when the interface is unavailable;
 * the getter and setter pass the native handle and rethrow any exception left pending in
 * NativeBindings.ExceptionState.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiReticleProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  internal ISsiReticleProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiReticleProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiReticleProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiReticleProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Non-owning wrappers from getSsiReticle skip the delete and only clear their handle.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiReticleProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null || !(obj is ISsiReticleProxy)) return false;
    // Equality is by native address, not by wrapper instance.
    return swigCPtr.Handle.ToInt64() == ((ISsiReticleProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode(){
    return (int)((Int64)swigCPtr.Handle);
  }

  public virtual int getReticleBrightness() {
    int ret = NativeBindings.ISsiReticleProxy_getReticleBrightness(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setReticleBrightness(int brightness) {
    // The value is passed unchanged with no range check here, so any rejection can come only from
    // the native side, surfacing through the pending-exception check below if that call records
    // one.
    NativeBindings.ISsiReticleProxy_setReticleBrightness(swigCPtr, brightness);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiReticleProxy getSsiReticle(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiReticleProxy_getSsiReticle(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // A zero pointer means iObj lacks this interface and gives null; otherwise the wrapper does
    // not own the native object.
    ISsiReticleProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiReticleProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
