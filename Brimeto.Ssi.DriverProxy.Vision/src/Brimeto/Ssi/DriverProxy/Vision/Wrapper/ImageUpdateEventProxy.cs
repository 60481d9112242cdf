/*
 * Wraps a native image update event that carries an image capture. The public constructor builds
 * an owned native event from an IImageCaptureProxy, and getImage hands the capture back as a
 * wrapper that does not own it. Dispose and the finalizer delete the native event only when this
 * wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;

  public class ImageUpdateEventProxy : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    public ImageUpdateEventProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    public static HandleRef getCPtr(ImageUpdateEventProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ImageUpdateEventProxy() {
      Dispose();
    }

    /// <summary>
    /// Locking makes an explicit Dispose and any other Dispose on the same wrapper run one after
    /// the other, so the ownership check and delete run as one step.
    /// </summary>
    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ImageUpdateEventProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ImageUpdateEventProxy) {
        ImageUpdateEventProxy other = (ImageUpdateEventProxy)obj;
      equal = (swigCPtr.Handle == other.swigCPtr.Handle);
      }
      return equal;
    }

    public override int GetHashCode() {
      return (int)swigCPtr.Handle.ToInt64();
    }

    /// <summary>
    /// A null image is passed to the native constructor as a zero pointer; the resulting event is
    /// owned by this wrapper.
    /// </summary>
    public ImageUpdateEventProxy(IImageCaptureProxy image) : this(VisionNative.CSharp_new_ImageUpdateEventProxy(IImageCaptureProxy.getCPtr(image)), true) {
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public IImageCaptureProxy getImage() {
      // Every call returns a new wrapper without ownership; two results are equal under Equals
      // when their pointers match.
      IImageCaptureProxy ret = new IImageCaptureProxy(VisionNative.CSharp_ImageUpdateEventProxy_getImage(swigCPtr), false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
  }
}
