// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// A boolean service flag for the laser. Reading goes through IBoolServiceInfo.getValue, which uses
/// the handle that IBoolServiceInfo received from this constructor.
/// </summary>
public class ILaserNeedsServiceInfoProxy : IBoolServiceInfo {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The converted pointer goes to IBoolServiceInfo, which converts it again for its own base, so
  /// each level holds the pointer form its calls expect.
  /// </summary>
  internal ILaserNeedsServiceInfoProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ILaserNeedsServiceInfoProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(ILaserNeedsServiceInfoProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(ILaserNeedsServiceInfoProxy obj) {
    return GetCPtr(obj);
  }

  ~ILaserNeedsServiceInfoProxy() {
    Dispose();
  }

  /// <summary>
  /// The Dispose chain runs from here through IBoolServiceInfo and on up. Only the first level that
  /// still finds the flag set deletes.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Once cleared here, IBoolServiceInfo.Dispose skips delete_IBoolServiceInfo and only
          // zeroes its handle.
          swigCMemOwn = false;
          NativeBindings.delete_ILaserNeedsServiceInfoProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
