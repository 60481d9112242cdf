/*
 * Wraps a native capture-parameter object behind a handle, forwarding each call through
 * VisionNative and rethrowing any exception the native side left pending. The static get methods
 * take a generic parameter proxy and wrap whatever pointer the matching native call returns in a
 * proxy of one specific parameter kind, or return null when that pointer is zero. swigCMemOwn
 * tracks ownership: only an owning wrapper deletes its native object on Dispose or finalization.
 * The specific proxies handed out by the getters never own.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ICaptureParameterProxy : IDisposable {
  /// <summary>
  /// Pairs the native pointer with this wrapper; HandleRef keeps the wrapper from being collected
  /// while a native call is still using the pointer. A zero handle means released or never set.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper is responsible for deleting the native object; every static getter
  /// below builds its result with false.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Internal, so only this assembly can wrap a raw pointer, and the caller decides ownership
  /// through cMemoryOwn.
  /// </summary>
  internal ICaptureParameterProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets the static getters accept a null proxy: null maps to a zero handle instead of throwing,
  /// so native code receives a null pointer.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(ICaptureParameterProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~ICaptureParameterProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    // Locking the instance stops two threads that call Dispose at once from both passing the
    // ownership check.
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if(swigCMemOwn) {
          // Ownership is cleared before the delete, so the native delete runs at most once per
          // wrapper.
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICaptureParameterProxy(swigCPtr);
        }
        // Non-owning wrappers also drop the pointer here, so any later call on this instance
        // passes a zero handle to native code.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Reached on every path, including an already-zero handle, so finalization is suppressed
      // after any Dispose call.
      global::System.GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICaptureParameterProxy) {
    // Identity is the native pointer, not the wrapper: two wrappers over one pointer are equal,
    // and so are any two disposed wrappers, since both hold zero.
    if (((ICaptureParameterProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle)
      equal = true;
    }
    return equal;
  }

  public override int GetHashCode() {
    // In the default unchecked context the cast keeps only the low 32 bits, so a handle of
    // 0x100000010 hashes to 16. Equal handles still give equal hashes, which matches Equals.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual CaptureParameterTypeProxy getType() {
    int ret = VisionNative.CSharp_ICaptureParameterProxy_getType(swigCPtr);
    // The helper holds a native error instead of letting it cross the boundary. Checking straight
    // after the call throws it to this method's caller.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    // The cast does not validate: an integer outside the enum's defined values is returned as it
    // is.
    return (CaptureParameterTypeProxy)ret;
  }

  public static ICaptureParameterBrightnessProxy getCaptureParameterBrightness(ICaptureParameterProxy iObj) {
    // A null iObj reaches native code as a zero pointer through GetCPtr.
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterBrightness(ICaptureParameterProxy.GetCPtr(iObj));
    // Built with ownership false, so disposing or finalizing the result never deletes the native
    // object.
    ICaptureParameterBrightnessProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterBrightnessProxy(cPtr, false);
    // The wrapper is created before this check, so when the call failed it is simply discarded,
    // and nothing is deleted because it does not own.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Same shape as the brightness getter: a zero pointer gives null, anything else a non-owning
  /// proxy.
  /// </summary>
  public static ICaptureParameterFrameProxy getCaptureParameterFrame(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterFrame(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterFrameProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterFrameProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterFrameRateMaximumProxy getCaptureParameterFrameRateMaximum(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterFrameRateMaximum(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterFrameRateMaximumProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterFrameRateMaximumProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterPanoramaOverlapProxy getCaptureParameterPanoramaOverlap(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterPanoramaOverlap(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterPanoramaOverlapProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterPanoramaOverlapProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterImageFormatProxy getCaptureParameterImageFormat(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterImageFormat(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterImageFormatProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterImageFormatProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterImageResolutionProxy getCaptureParameterImageResolution(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterImageResolution(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterImageResolutionProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterImageResolutionProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Follows the same pattern; the caller must check for null before using the result.
  /// </summary>
  public static ICaptureParameterOpticalZoomProxy getCaptureParameterOpticalZoom(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterOpticalZoom(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterOpticalZoomProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterOpticalZoomProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterSharpnessProxy getCaptureParameterSharpness(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterSharpness(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterSharpnessProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterSharpnessProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterVideoQualityProxy getCaptureParameterVideoQuality(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterVideoQuality(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterVideoQualityProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterVideoQualityProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterVideoDigitalZoomProxy getCaptureParameterVideoDigitalZoom(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterVideoDigitalZoom(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterVideoDigitalZoomProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterVideoDigitalZoomProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICaptureParameterVideoResolutionProxy getCaptureParameterVideoResolution(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterVideoResolution(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterVideoResolutionProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterVideoResolutionProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Last of the kind-specific getters, again returning a non-owning proxy or null.
  /// </summary>
  public static ICaptureParameterWhiteBalanceProxy getCaptureParameterWhiteBalance(ICaptureParameterProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterProxy_getCaptureParameterWhiteBalance(ICaptureParameterProxy.GetCPtr(iObj));
    ICaptureParameterWhiteBalanceProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterWhiteBalanceProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
