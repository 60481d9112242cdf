/*
 * Wraps a native video-resolution capture parameter: each method forwards to a VisionNative entry
 * point and then rethrows any exception the native call left pending. The constructor converts the
 * pointer for the IVideoCaptureParameterProxy base and keeps the original pointer for this class's
 * own calls. Dispose releases this class's handle before calling the base's Dispose. Resolution
 * values cross the boundary as ints.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class ICaptureParameterVideoResolutionProxy : IVideoCaptureParameterProxy {
  HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer, and swigCPtr keeps cPtr itself. HandleRef ties the
  /// pointer to this wrapper, so the wrapper stays reachable while a native call is running.
  /// </summary>
  public ICaptureParameterVideoResolutionProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterVideoResolutionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ICaptureParameterVideoResolutionProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICaptureParameterVideoResolutionProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // The flag is cleared before the delete, so a second Dispose, or the finalizer after an
        // explicit call, never deletes the native object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICaptureParameterVideoResolutionProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICaptureParameterVideoResolutionProxy) {
      HandleRef pointer = ((ICaptureParameterVideoResolutionProxy)obj).swigCPtr;
      // Equality compares pointer values only. Once disposed, proxies all hold zero and compare
      // equal.
      equal = (swigCPtr.Handle.ToInt64() == pointer.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    // Proxies over the same pointer give the same hash, which keeps this consistent with Equals.
    return (int)swigCPtr.Handle.ToInt64();
  }

  // Methods & Getters //

  public virtual ResolutionVector listSupportedResolutions() {
    // Passing true makes the vector own the returned native list, so disposing the vector frees
    // that list.
    ResolutionVector ret = new ResolutionVector(VisionNative.CSharp_ICaptureParameterVideoResolutionProxy_listSupportedResolutions(swigCPtr), true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(ResolutionProxy videoResolution) {
    bool ret = VisionNative.CSharp_ICaptureParameterVideoResolutionProxy_isSupported(swigCPtr, (int)videoResolution);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual ResolutionProxy getResolution() {
    // The int is cast to the enum without checking that it names a defined member.
    ResolutionProxy ret = (ResolutionProxy)VisionNative.CSharp_ICaptureParameterVideoResolutionProxy_getResolution(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual void setResolution(ResolutionProxy resolution) {
    VisionNative.CSharp_ICaptureParameterVideoResolutionProxy_setResolution(swigCPtr, (int)resolution);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
