/*
 * Wraps a native intrinsic distortion image property and exposes the contract-level distortion
 * property it carries. Unlike the extrinsic wrappers, it does not override getImagingPropertyType,
 * so that method is inherited.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.ContractsProxy.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IImagePropertyIntrinsicDistortionProxy : IImagingPropertyProxy {
  HandleRef swigCPtr;

  public IImagePropertyIntrinsicDistortionProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyIntrinsicDistortionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImagePropertyIntrinsicDistortionProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyIntrinsicDistortionProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyIntrinsicDistortionProxy(swigCPtr);
        }
        // The handle is zeroed even for a non-owning wrapper, so calls made after Dispose pass a
        // null pointer to native code.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    // Any object that is not this type, including null, compares unequal. Two separate wrappers of
    // the same native object compare equal.
    if (!(obj is IImagePropertyIntrinsicDistortionProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((IImagePropertyIntrinsicDistortionProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public static IIntrinsicDistortionImagePropertyProxy getContractProperty(
      IImagePropertyIntrinsicDistortionProxy iObj) {
    IntPtr cPtr = VisionNative.CSharp_IImagePropertyIntrinsicDistortionProxy_getContractProperty(IImagePropertyIntrinsicDistortionProxy.getCPtr(iObj));
    // The returned wrapper is created before the pending-exception check. If native code reported
    // an error, that wrapper is dropped and the exception is thrown instead.
    IIntrinsicDistortionImagePropertyProxy ret = (cPtr == IntPtr.Zero) ? null : new IIntrinsicDistortionImagePropertyProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
