/*
 * Wraps a native service-information interface. getSsiServiceInfo gets a non-owning wrapper from
 * another interface wrapper. getInfo passes an info type to the native side as an integer and
 * wraps the object it returns. After every native call, a pending exception in
 * NativeBindings.ExceptionState is rethrown. Dispose deletes the native object only when the
 * wrapper owns it, then zeroes the stored pointer.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	public class ISsiServiceInfoProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base keeps the upcast pointer; this class keeps the original for its own native calls.
  /// </summary>
  internal ISsiServiceInfoProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiServiceInfoProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetServiceInfoHandle(ISsiServiceInfoProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiServiceInfoProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiServiceInfoProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiServiceInfoProxy) && ((ISsiServiceInfoProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual IServiceInfoProxy getInfo(ServiceInfoTypeProxy serviceInfoType) {
    global::System.IntPtr cPtr = NativeBindings.ISsiServiceInfoProxy_getInfo(swigCPtr, (int)serviceInfoType);
    // The result is wrapped with cMemoryOwn false, so disposing it does not delete the native info
    // object; null means no object was returned for that type.
    IServiceInfoProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IServiceInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISsiServiceInfoProxy getSsiServiceInfo(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiServiceInfoProxy_getSsiServiceInfo(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // The wrapper is non-owning, so its lifetime does not control the native interface.
    ISsiServiceInfoProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiServiceInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }
}
}
