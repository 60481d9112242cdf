/*
 * Wraps a native camera-specs imaging property and lets callers reach the matching camera property
 * through the contracts wrapper. Disposal and equality follow the other property wrappers: it
 * deletes only when it owns the object, and equality compares native addresses.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
public class IImagePropertyCameraSpecsProxy : IImagingPropertyProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImagePropertyCameraSpecsProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyCameraSpecsProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyCameraSpecsProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyCameraSpecsProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        // Clearing the flag before the delete and zeroing the handle after it keep a second
        // Dispose from deleting the same native object.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyCameraSpecsProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyCameraSpecsProxy) {
      equal = (((IImagePropertyCameraSpecsProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    } else {
      equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Static, so a null argument is allowed: getCPtr turns it into a zero pointer for native code. A
  /// zero result yields null; otherwise the ICameraPropertyProxy wrapper is non-owning, so
  /// disposing it never deletes the native object.
  /// </summary>
  public static Brimeto.ContractsProxy.Wrapper.ICameraPropertyProxy getContractProperty(IImagePropertyCameraSpecsProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagePropertyCameraSpecsProxy_getContractProperty(getCPtr(iObj));
    Brimeto.ContractsProxy.Wrapper.ICameraPropertyProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new Brimeto.ContractsProxy.Wrapper.ICameraPropertyProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
