// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IAngleObservationProxy : ITSObservationProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the upcast pointer, while this class keeps the original one. Both
  /// parts share the cMemoryOwn ownership flag.
  /// </summary>
  internal IAngleObservationProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IAngleObservationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IAngleObservationProxy obj) {
    // A null wrapper yields a zero handle, so native code receives a null pointer instead of a
    // null dereference happening here.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IAngleObservationProxy obj) {
    return GetCPtr(obj);
  }

  ~IAngleObservationProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // The ownership flag is cleared before the delete, so a later Dispose call or the
        // finalizer never deletes the same native object twice. The handle is zeroed either way.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IAngleObservationProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy getAngles() {
    global::System.IntPtr cPtr = NativeBindings.IAngleObservationProxy_getAngles(swigCPtr);
    // A zero pointer becomes null. Passing false makes the angles wrapper non-owning, so disposing
    // it doesn't delete the native angles.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy(cPtr, false);
    // A native exception recorded during the call is rethrown only after the result has been
    // wrapped.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
