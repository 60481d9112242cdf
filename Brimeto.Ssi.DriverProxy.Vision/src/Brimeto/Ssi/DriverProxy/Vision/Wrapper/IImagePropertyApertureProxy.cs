/*
 * Exposes the aperture focal number of a native imaging property. It subclasses
 * IImagingPropertyProxy, keeps its own native pointer and hands an upcast pointer to the base.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
public class IImagePropertyApertureProxy : IImagingPropertyProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImagePropertyApertureProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyApertureProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyApertureProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyApertureProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        // Only an owning wrapper deletes; clearing the flag first and zeroing the handle
        // afterwards make a repeated Dispose a no-op here.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyApertureProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyApertureProxy) {
      // Equal only when both wrappers point at the same native aperture object.
      equal = (((IImagePropertyApertureProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    } else {
      equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getFocalNumber() {
    // Returns the native double unchanged; a native error recorded during the call is thrown
    // instead of a value being returned.
    double ret = VisionNative.CSharp_IImagePropertyApertureProxy_getFocalNumber(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
