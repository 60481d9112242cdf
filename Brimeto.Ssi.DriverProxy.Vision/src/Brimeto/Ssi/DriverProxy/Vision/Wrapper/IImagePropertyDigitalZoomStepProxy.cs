/*
 * Exposes the digital zoom step of a native imaging property. It keeps its own native pointer,
 * passes an upcast pointer to IImagingPropertyProxy, and deletes the native object on Dispose or
 * finalization only when it owns it.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
public class IImagePropertyDigitalZoomStepProxy : IImagingPropertyProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImagePropertyDigitalZoomStepProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyDigitalZoomStepProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyDigitalZoomStepProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyDigitalZoomStepProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        // The flag is cleared before the delete so a repeated Dispose, or one reached through the
        // finalizer, cannot delete the native object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyDigitalZoomStepProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyDigitalZoomStepProxy) {
      equal = (((IImagePropertyDigitalZoomStepProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    } else {
      equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    // Truncating the address to an int keeps the hash consistent with Equals, though distinct
    // objects may collide.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual int getZoomStep() {
    // Returns the native zoom step as an int with no range check here; a pending native error
    // throws instead.
    int ret = VisionNative.CSharp_IImagePropertyDigitalZoomStepProxy_getZoomStep(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
