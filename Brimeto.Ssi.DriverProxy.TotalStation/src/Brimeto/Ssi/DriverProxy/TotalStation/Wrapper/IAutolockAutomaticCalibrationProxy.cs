// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Exposes the automatic autolock calibration of a native calibration container. It has no instance
/// methods of its own; instances come only from the static lookup below.
/// </summary>
public class IAutolockAutomaticCalibrationProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The container base class is handed the converted pointer, and this class keeps cPtr for its
  /// own native calls.
  /// </summary>
  internal IAutolockAutomaticCalibrationProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IAutolockAutomaticCalibrationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IAutolockAutomaticCalibrationProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IAutolockAutomaticCalibrationProxy obj) {
    return GetCPtr(obj);
  }

  ~IAutolockAutomaticCalibrationProxy() {
    Dispose();
  }

  /// <summary>
  /// Locked and idempotent. After the first call the handle is zero, so a later finalizer run skips
  /// the delete and only reaches base.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared first so that the container base, which shares this inherited flag, does not
          // treat the object as owned.
          swigCMemOwn = false;
          NativeBindings.delete_IAutolockAutomaticCalibrationProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Passes the container's handle to the native lookup, or a zero handle when iObj is null. It
  /// returns null whenever the native call yields a zero pointer.
  /// </summary>
  public static IAutolockAutomaticCalibrationProxy getAutolockAutomaticCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.IAutolockAutomaticCalibrationProxy_getAutolockAutomaticCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy.getCPtr(iObj));
    // Built with cMemoryOwn false, so neither disposing nor finalizing the result ever calls the
    // native delete.
    IAutolockAutomaticCalibrationProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IAutolockAutomaticCalibrationProxy(cPtr, false);
    // The error check runs after the proxy is built. On a pending error the new proxy is simply
    // dropped, and since it owns nothing, no native memory is released.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
