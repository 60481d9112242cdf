// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// A finelock prism target. Apart from disposal, all behaviour is inherited from ITargetProxy.
/// </summary>
public class IPrismFinelockTargetProxy : ITargetProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The target base holds the converted pointer, while cPtr stays here for
  /// delete_IPrismFinelockTargetProxy.
  /// </summary>
  internal IPrismFinelockTargetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IPrismFinelockTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IPrismFinelockTargetProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IPrismFinelockTargetProxy obj) {
    return GetCPtr(obj);
  }

  ~IPrismFinelockTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// Lock plus zero-handle test: one native delete at most, then only the base chain runs.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before the delete so the base class does not delete the same object again.
          swigCMemOwn = false;
          NativeBindings.delete_IPrismFinelockTargetProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
