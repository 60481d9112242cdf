// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Exposes the autolock calibration of a native calibration container. As with the automatic
/// variant, instances come only from the static lookup.
/// </summary>
public class IAutolockCalibrationProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The converted pointer goes to the container base, and the unchanged cPtr is kept here for this
  /// class's calls.
  /// </summary>
  internal IAutolockCalibrationProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IAutolockCalibrationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IAutolockCalibrationProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IAutolockCalibrationProxy obj) {
    return GetCPtr(obj);
  }

  ~IAutolockCalibrationProxy() {
    Dispose();
  }

  /// <summary>
  /// The lock and the zero-handle test make repeated calls harmless; only the first call with
  /// ownership deletes the native object.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is reset before deleting so the shared flag reads false by the time
          // base.Dispose runs.
          swigCMemOwn = false;
          NativeBindings.delete_IAutolockCalibrationProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Looks up the autolock calibration through the container's handle, with a zero handle if iObj
  /// is null. A zero pointer from native comes back as null.
  /// </summary>
  public static IAutolockCalibrationProxy getAutolockCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.IAutolockCalibrationProxy_getAutolockCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy.getCPtr(iObj));
    // The result does not own its native object, so it can be disposed freely without deleting
    // anything.
    IAutolockCalibrationProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IAutolockCalibrationProxy(cPtr, false);
    // Checked after the proxy exists; on error the non-owning proxy is discarded and the exception
    // propagates.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
