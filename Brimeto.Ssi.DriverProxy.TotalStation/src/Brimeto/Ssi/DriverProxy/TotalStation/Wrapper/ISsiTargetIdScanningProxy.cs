/*
 * Exposes a native target-ID scan to managed code. getTargetIdScanning looks the capability up on
 * a generic interface proxy and returns a non-owning wrapper or null. scanTargetId passes the call
 * to native code and returns its integer result. Any exception a native call leaves pending is
 * rethrown right after that call.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ISsiTargetIdScanningProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  internal ISsiTargetIdScanningProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiTargetIdScanningProxyUpcast(cPtr), cMemoryOwn) {
    // swigCPtr holds this type's pointer, and the base holds an upcast one.
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetHandle(ISsiTargetIdScanningProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiTargetIdScanningProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object only when owned. Proxies from getTargetIdScanning are not owned, so
  /// for them this only zeroes the handle, and later calls skip straight to the base.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiTargetIdScanningProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiTargetIdScanningProxy) && (((ISsiTargetIdScanningProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
  
public virtual int scanTargetId() {
    // The integer comes straight from native code and is returned only if no native exception is
    // pending.
    int ret = NativeBindings.ISsiTargetIdScanningProxy_scanTargetId(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISsiTargetIdScanningProxy getTargetIdScanning(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiTargetIdScanningProxy_getTargetIdScanning(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Returns null on a zero pointer. false means Dispose will not delete the native object.
    ISsiTargetIdScanningProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiTargetIdScanningProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
