/*
 * Adds JPEG quality get and set to the image format wrapper. It keeps its own native pointer and
 * passes an upcast pointer to IImageFormatProxy, whose protected ownership flag it shares.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
public class IImageFormatJpegProxy : IImageFormatProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImageFormatJpegProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImageFormatJpegProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static System.Runtime.InteropServices.HandleRef getCPtr(IImageFormatJpegProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImageFormatJpegProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        // The flag is cleared before the delete, so when base.Dispose below reads the same
        // protected flag it only zeroes its own handle and the native object is deleted once.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImageFormatJpegProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Compares native addresses, so two wrappers around one JPEG format object are equal.
  /// </summary>
  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImageFormatJpegProxy) {
      equal = (((IImageFormatJpegProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    } else {
      equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getQuality() {
    double ret = VisionNative.CSharp_IImageFormatJpegProxy_getQuality(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual void setQuality(double quality) {
    // No range check happens here; a native error recorded during the call is rethrown on the next
    // line.
    VisionNative.CSharp_IImageFormatJpegProxy_setQuality(swigCPtr, quality);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
