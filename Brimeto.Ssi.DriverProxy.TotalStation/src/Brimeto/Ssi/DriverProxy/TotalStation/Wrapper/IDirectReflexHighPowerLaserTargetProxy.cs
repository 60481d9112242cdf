/*
 * Wraps a native direct-reflex target that also reports a laser offset, read through
 * NativeBindings, with any pending native exception rethrown after the call. Like the other target
 * proxies, it keeps its own pointer and hands an upcast one to IDirectReflexTargetProxy.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDirectReflexHighPowerLaserTargetProxy : IDirectReflexTargetProxy {
  private HandleRef swigCPtr;

  internal IDirectReflexHighPowerLaserTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGIDirectReflexHighPowerLaserTargetProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);

  }

  internal static HandleRef GetLaserHandle(IDirectReflexHighPowerLaserTargetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

 ~IDirectReflexHighPowerLaserTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// A second call finds the pointer already zero and skips the deletion, but it still passes
  /// through to the base Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDirectReflexHighPowerLaserTargetProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IDirectReflexHighPowerLaserTargetProxy)
      equal = (((IDirectReflexHighPowerLaserTargetProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getLaserOffset() {
    double ret = NativeBindings.IDirectReflexHighPowerLaserTargetProxy_getLaserOffset(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
