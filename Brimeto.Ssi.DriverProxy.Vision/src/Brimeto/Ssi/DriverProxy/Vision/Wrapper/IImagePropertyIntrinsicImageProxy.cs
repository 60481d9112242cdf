/*
 * Wraps a native intrinsic image property and returns the contract-level cropping property behind
 * it through a static accessor. Creation, disposal, equality and hashing follow the same
 * native-pointer rules as the other image property wrappers in this namespace.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.ContractsProxy.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IImagePropertyIntrinsicImageProxy : IImagingPropertyProxy {
  HandleRef swigCPtr;

  public IImagePropertyIntrinsicImageProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyIntrinsicImageProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImagePropertyIntrinsicImageProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyIntrinsicImageProxy() {
    // The finalizer reuses Dispose. Because Dispose suppresses finalization, a wrapper that was
    // disposed explicitly is not finalized again.
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyIntrinsicImageProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (!(obj is IImagePropertyIntrinsicImageProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((IImagePropertyIntrinsicImageProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public static IIntrinsicCroppingPropertyProxy getContractProperty(IImagePropertyIntrinsicImageProxy iObj) {
    IntPtr cPtr = VisionNative.CSharp_IImagePropertyIntrinsicImageProxy_getContractProperty(IImagePropertyIntrinsicImageProxy.getCPtr(iObj));
    // The native result is exposed as a cropping property wrapper that does not own its native
    // object, or as null when the pointer is zero.
    IIntrinsicCroppingPropertyProxy ret = (cPtr == IntPtr.Zero) ? null : new IIntrinsicCroppingPropertyProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
