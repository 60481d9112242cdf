/*
 * Wraps a native image-capture camera feature and offers a single capture, either with default
 * settings or with a vector of capture parameters. Disposal and identity follow the base feature
 * wrapper: owned native memory is deleted once, and equality compares native addresses rather than
 * managed references.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ICameraFeatureImageProxy : ICameraFeatureProxy {
  private HandleRef swigCPtr;

  public ICameraFeatureImageProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICameraFeatureImageProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ICameraFeatureImageProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICameraFeatureImageProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before the delete so the base Dispose below does not free the same
        // native object a second time.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICameraFeatureImageProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return this == obj || (obj is ICameraFeatureImageProxy o && swigCPtr.Handle.ToInt64() == o.swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    // Only the low 32 bits of the address are kept, so 0x1_0000_0010 hashes to 0x10; wrappers that
    // compare equal still hash alike.
    return (int)swigCPtr.Handle.ToInt64();
  }

  virtual public ICaptureProxy captureImage() {
    IntPtr cPtr = VisionNative.CSharp_ICameraFeatureImageProxy_captureImage__SWIG_0(swigCPtr);
    // The capture wrapper is created without ownership, so disposing it never deletes the native
    // capture; a zero pointer from native code yields null.
    ICaptureProxy ret = (cPtr == IntPtr.Zero) ? null : new ICaptureProxy(cPtr, false);
    // The pending-exception check runs after the wrapper is built, so a native failure throws and
    // the wrapper is never returned.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  virtual public ICaptureProxy captureImage(ICaptureParameterVector captureParameters) {
    // The parameter vector reaches native code only through its handle.
    IntPtr cPtr = VisionNative.CSharp_ICameraFeatureImageProxy_captureImage__SWIG_1(swigCPtr, ICaptureParameterVector.GetHandle(captureParameters));
    ICaptureProxy ret = (cPtr == IntPtr.Zero) ? null : new ICaptureProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
