// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Wraps one native angle-precision observation, and every call goes through NativeBindings with
/// the handle held here. Native errors are recorded on the native side and rethrown as managed
/// exceptions only after the call returns.
/// </summary>
public class IAnglePrecisionObservationProxy : ITSObservationProxy {
  /// <summary>
  /// Holds this class's own view of the native pointer. The HandleRef keeps this proxy from being
  /// collected while a native call that receives it is still running.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base class gets the pointer converted by the upcast binding, while this class keeps cPtr
  /// unchanged for its own calls. Both refer to one native object, and cMemoryOwn decides whether
  /// Dispose deletes it.
  /// </summary>
  internal IAnglePrecisionObservationProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IAnglePrecisionObservationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IAnglePrecisionObservationProxy obj) {
    // A null proxy becomes a zero handle, so the native side receives a null pointer instead of
    // the call throwing here.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IAnglePrecisionObservationProxy obj) {
    return GetCPtr(obj);
  }

  ~IAnglePrecisionObservationProxy() {
    Dispose();
  }

  /// <summary>
  /// Runs under a lock on this instance, so the finalizer and an explicit call cannot both delete.
  /// A second call finds a zero handle and only goes on to base.Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The inherited ownership flag is cleared before the delete, so the base class Dispose
          // that follows sees it false.
          swigCMemOwn = false;
          NativeBindings.delete_IAnglePrecisionObservationProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual double getHorizontalAnglePrecision() {
    double ret = NativeBindings.IAnglePrecisionObservationProxy_getHorizontalAnglePrecision(swigCPtr);
    // When an error is pending, it is taken and thrown, and the value in ret is discarded.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getVerticalAnglePrecision() {
    double ret = NativeBindings.IAnglePrecisionObservationProxy_getVerticalAnglePrecision(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
