/*
 * Wraps a native image exposure property and hands out the exposure object it holds as another
 * wrapper. Lifetime and identity follow the same pattern as the other property wrappers: the
 * native object is deleted on Dispose only if owned, and equality is by native address.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IImagePropertyExposureProxy : IImagingPropertyProxy {
  HandleRef swigCPtr;

  public IImagePropertyExposureProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyExposureProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImagePropertyExposureProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyExposureProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyExposureProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (!(obj is IImagePropertyExposureProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((IImagePropertyExposureProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual IExposureProxy getExposure() {
    IntPtr cPtr = VisionNative.CSharp_IImagePropertyExposureProxy_getExposure(swigCPtr);
    // The wrapper is built with cMemoryOwn false, so disposing it never deletes the native
    // exposure object. A zero pointer yields null instead of a wrapper.
    IExposureProxy ret = (cPtr == IntPtr.Zero) ? null : new IExposureProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
