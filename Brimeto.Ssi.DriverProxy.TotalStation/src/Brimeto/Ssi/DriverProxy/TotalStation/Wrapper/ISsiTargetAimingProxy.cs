/*
 * Exposes a native target-aiming capability to managed code. Callers first get it with
 * getTargetAiming from a generic interface proxy. They can then list or test supported parameter
 * types and read or write single parameters. Each operation calls a NativeBindings function with
 * the stored native pointer and then rethrows any exception the native side left pending. Proxies
 * returned by the lookup and by getTargetAimingParameter do not own their native objects, so
 * disposing them leaves those objects in place.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ISsiTargetAimingProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base keeps an upcast pointer while swigCPtr keeps this type's pointer. cMemoryOwn controls
  /// whether Dispose deletes the native object.
  /// </summary>
  internal ISsiTargetAimingProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiTargetAimingProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetHandle(ISsiTargetAimingProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiTargetAimingProxy() {
    Dispose();
  }

  /// <summary>
  /// The lock stops concurrent calls from both deleting. swigCMemOwn is cleared first, so at most
  /// one delete happens, and the zeroed handle makes later calls, such as the finalizer's, skip
  /// this block.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiTargetAimingProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiTargetAimingProxy) && (((ISsiTargetAimingProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
  }

  public override int GetHashCode() {
    // Hashes the truncated pointer value, consistent with Equals comparing handles.
    return (int)swigCPtr.Handle.ToInt64();
  }
  
public virtual TargetAimingParameterTypeVector listSupportedParameterTypes() {
    // The vector proxy owns its native vector and frees it when disposed.
    TargetAimingParameterTypeVector ret = new TargetAimingParameterTypeVector(NativeBindings.ISsiTargetAimingProxy_listSupportedParameterTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(TargetAimingParameterTypeProxy targetAimingParameterType) {
    bool ret = NativeBindings.ISsiTargetAimingProxy_isSupported(swigCPtr, (int)targetAimingParameterType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ITargetAimingParameterProxy getTargetAimingParameter(TargetAimingParameterTypeProxy targetAimingParameterType) {
    // Unlike the lookup, this has no zero check, so a proxy is built whatever pointer comes back.
    // It is non-owning, so disposing it never deletes the parameter.
    ITargetAimingParameterProxy ret = new ITargetAimingParameterProxy(NativeBindings.ISsiTargetAimingProxy_getTargetAimingParameter(swigCPtr, (int)targetAimingParameterType), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setTargetAimingParameter(ITargetAimingParameterProxy targetAimingParameter) {
    // Passes only the parameter's native pointer, obtained through GetCPtr.
    NativeBindings.ISsiTargetAimingProxy_setTargetAimingParameter(swigCPtr, ITargetAimingParameterProxy.GetCPtr(targetAimingParameter));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiTargetAimingProxy getTargetAiming(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiTargetAimingProxy_getTargetAiming(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // A zero pointer yields null, so callers must test the result before use.
    ISsiTargetAimingProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiTargetAimingProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
