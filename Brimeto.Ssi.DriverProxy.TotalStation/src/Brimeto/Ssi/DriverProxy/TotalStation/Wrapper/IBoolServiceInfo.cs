// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Boolean-valued service info over a native object. Its base IServiceInfoProxy gets the converted
/// pointer, and ILaserNeedsServiceInfoProxy builds on this class.
/// </summary>
public class IBoolServiceInfo : IServiceInfoProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base class is given the converted pointer, and this class stores cPtr for getValue.
  /// </summary>
  internal IBoolServiceInfo(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IBoolServiceInfo_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IBoolServiceInfo obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IBoolServiceInfo obj) {
    return GetCPtr(obj);
  }

  ~IBoolServiceInfo() {
    Dispose();
  }

  /// <summary>
  /// Under the lock, the native delete happens at most once, and only when the inherited flag still
  /// says this proxy owns the object.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Clearing the flag before the delete keeps the base class Dispose, which runs next,
          // from acting on ownership.
          swigCMemOwn = false;
          NativeBindings.delete_IBoolServiceInfo(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual bool getValue() {
    bool ret = NativeBindings.IBoolServiceInfo_getValue(swigCPtr);
    // A pending native error replaces the returned bool with a thrown exception.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
