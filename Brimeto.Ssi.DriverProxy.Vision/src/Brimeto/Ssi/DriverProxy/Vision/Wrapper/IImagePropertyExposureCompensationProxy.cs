/*
 * Wraps a native exposure-compensation image property so managed code can read its exposure value.
 * The base wrapper holds the upcast pointer and this class holds the derived one. Dispose releases
 * the native object only when this wrapper owns it. The getter rethrows any exception the native
 * side left pending.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.ContractsProxy.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IImagePropertyExposureCompensationProxy : IImagingPropertyProxy {
  HandleRef swigCPtr;

  public IImagePropertyExposureCompensationProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyExposureCompensationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImagePropertyExposureCompensationProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyExposureCompensationProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete call, so a second Dispose, whether from the
          // finalizer or another caller, never deletes the same native object twice.
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyExposureCompensationProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (!(obj is IImagePropertyExposureCompensationProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((IImagePropertyExposureCompensationProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getExposureValue() {
    double ret = VisionNative.CSharp_IImagePropertyExposureCompensationProxy_getExposureValue(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
