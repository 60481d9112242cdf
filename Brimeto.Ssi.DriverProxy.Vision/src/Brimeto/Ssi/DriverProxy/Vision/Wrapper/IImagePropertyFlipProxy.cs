/*
 * Wraps a native image flip property and reports its flip type as a managed enum. It follows the
 * same ownership, disposal and address-based equality rules as the other image property wrappers.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IImagePropertyFlipProxy : IImagingPropertyProxy {
  HandleRef swigCPtr;

  public IImagePropertyFlipProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyFlipProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImagePropertyFlipProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyFlipProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyFlipProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      // Base disposal runs after this class has cleared its own pointer. It runs on every call,
      // even when the handle was already zero.
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (!(obj is IImagePropertyFlipProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((IImagePropertyFlipProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual FlipTypeProxy getFlipType() {
    int ret = VisionNative.CSharp_IImagePropertyFlipProxy_getFlipType(swigCPtr);
    // Any pending native exception is thrown before the integer is cast, so a failed call never
    // returns a flip type.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return (FlipTypeProxy)ret;
  }

}

}
