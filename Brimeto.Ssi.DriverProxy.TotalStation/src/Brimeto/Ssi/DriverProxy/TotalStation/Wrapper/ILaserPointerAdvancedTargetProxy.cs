// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// A target proxy that adds a read of the laser pointer's advanced operation mode to ITargetProxy.
/// </summary>
public class ILaserPointerAdvancedTargetProxy : ITargetProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// ITargetProxy is given the converted pointer, and this class keeps cPtr for its own getter.
  /// </summary>
  internal ILaserPointerAdvancedTargetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ILaserPointerAdvancedTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(ILaserPointerAdvancedTargetProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(ILaserPointerAdvancedTargetProxy obj) {
    return GetCPtr(obj);
  }

  ~ILaserPointerAdvancedTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// Locked so explicit disposal and finalization cannot race. Later calls find a zero handle and
  /// do no native work.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag shared with ITargetProxy is cleared before the delete, so the base's Dispose
          // sees it false.
          swigCMemOwn = false;
          NativeBindings.delete_ILaserPointerAdvancedTargetProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual LaserPointerOperationModeProxy getLaserPointerAdvancedOperationMode() {
    // The native int is cast straight to the enum. An undefined number is not rejected and comes
    // back as an unnamed LaserPointerOperationModeProxy.
    LaserPointerOperationModeProxy ret = (LaserPointerOperationModeProxy)NativeBindings.ILaserPointerAdvancedTargetProxy_getLaserPointerAdvancedOperationMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
