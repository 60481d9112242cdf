/*
 * Wraps a native status-light object in a managed class. Each instance holds the native pointer
 * and passes each status-light query or update to a NativeBindings entry point. After each such
 * call it rethrows any exception the native side left pending. Instances come from
 * getSsiStatusLight, which looks the capability up on a generic interface proxy and does not take
 * ownership. Configurations and vectors returned here are owned by the caller.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ISsiStatusLightProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  /// <summary>
  /// Pointer to the native object as this derived type. The base class receives a separately upcast
  /// pointer in the constructor, so the two values can differ.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// cMemoryOwn decides whether Dispose deletes the native object. getSsiStatusLight passes false,
  /// so a looked-up proxy never frees what it wraps.
  /// </summary>
  internal ISsiStatusLightProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiStatusLightProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetHandle(ISsiStatusLightProxy obj) {
    // A null proxy maps to a zero handle, so null can be passed straight through to native code.
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiStatusLightProxy() {
    Dispose();
  }

  /// <summary>
  /// swigCMemOwn is cleared before the delete and the handle is zeroed afterwards, so repeat calls,
  /// including the finalizer's, skip the delete. A non-owning proxy only drops its handle.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiStatusLightProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiStatusLightProxy) && (((ISsiStatusLightProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
  }

  public override int GetHashCode() {
    // Casting to int keeps only the low 32 bits of a 64-bit address, but proxies that are Equal
    // still share a hash.
    return (int)swigCPtr.Handle.ToInt64();
  }
  
public virtual StatusLightTypeVector listSupportedStatusLightTypes() {
    StatusLightTypeVector ret = new StatusLightTypeVector(NativeBindings.ISsiStatusLightProxy_listSupportedStatusLightTypes(swigCPtr), true);
    // Native errors are recorded rather than thrown across the boundary. This check turns them
    // into a managed exception before the result is returned.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(StatusLightTypeProxy type) {
    bool ret = NativeBindings.ISsiStatusLightProxy_isSupported(swigCPtr, (int)type);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual IStatusLightConfigurationProxy createStatusLightConfiguration(StatusLightTypeProxy type) {
    global::System.IntPtr cPtr = NativeBindings.ISsiStatusLightProxy_createStatusLightConfiguration(swigCPtr, (int)type);
    // A zero pointer yields null. Otherwise the proxy owns the new configuration and deletes it
    // when disposed.
    IStatusLightConfigurationProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IStatusLightConfigurationProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual StatusLightConfigurationVector getStatusLightConfiguration() {
    StatusLightConfigurationVector ret = new StatusLightConfigurationVector(NativeBindings.ISsiStatusLightProxy_getStatusLightConfiguration(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setStatusLightConfiguration(StatusLightConfigurationVector statusLightConfiguration) {
    // GetHandle turns a null vector into a zero handle.
    NativeBindings.ISsiStatusLightProxy_setStatusLightConfiguration(swigCPtr, StatusLightConfigurationVector.GetHandle(statusLightConfiguration));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiStatusLightProxy getSsiStatusLight(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiStatusLightProxy_getSsiStatusLight(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    ISsiStatusLightProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiStatusLightProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Translates three specific codes to fixed negative values and any other to -1. For example, 173
  /// gives -54 and 200 gives -1.
  /// </summary>
  internal static int MapStatusCode(int ni) {
    switch (ni) {
      case 157:
        return -57;
      case 159:
        return -58;
      case 173:
        return -54;
      default:
        return -1;
    }
  }

}

}
