/*
 * Wraps a native panorama camera feature: callers register image, state and status listeners,
 * start a panorama run with a capture-parameter vector, stop it, request an estimate from the same
 * kind of vector, and read the current panorama state. Each listener kind has its own add and
 * remove pair, and every call forwards this object's native handle together with the listener's or
 * vector's handle. After each native call any exception left pending on the native side is
 * rethrown, so a failure surfaces at the call that caused it. Disposal and equality follow the
 * base feature wrapper.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ICameraFeaturePanoramaProxy : ICameraFeatureProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer converted natively to the feature base type, while this class keeps
  /// the original pointer for panorama calls.
  /// </summary>
  public ICameraFeaturePanoramaProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICameraFeaturePanoramaProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ICameraFeaturePanoramaProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICameraFeaturePanoramaProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before the native delete so the base Dispose at the end finds
        // nothing to free and cannot delete the object again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICameraFeaturePanoramaProxy(swigCPtr);
        }
        // Zeroing the handle makes a second Dispose skip the delete.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    // Two wrappers are equal when they hold the same native address, even as distinct managed
    // objects, for example two results of getCameraFeaturePanorama when native code returns the
    // same address both times.
    return this == obj || (obj is ICameraFeaturePanoramaProxy o && swigCPtr.Handle.ToInt64() == o.swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Listeners are identified to native code only by their native handles; image, state and status
  /// listeners each go to separate native entry points.
  /// </summary>
  virtual public void addPanoramaImageListener(IPanoramaImageListenerProxy panoramaImageListener) {
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_addPanoramaImageListener(swigCPtr, IPanoramaImageListenerProxy.getCPtr(panoramaImageListener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void removePanoramaImageListener(IPanoramaImageListenerProxy panoramaImageListener) {
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_removePanoramaImageListener(swigCPtr, IPanoramaImageListenerProxy.getCPtr(panoramaImageListener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void addPanoramaStateListener(IPanoramaStateListenerProxy panoramaStateListener) {
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_addPanoramaStateListener(swigCPtr, IPanoramaStateListenerProxy.getCPtr(panoramaStateListener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void removePanoramaStateListener(IPanoramaStateListenerProxy panoramaStateListener) {
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_removePanoramaStateListener(swigCPtr, IPanoramaStateListenerProxy.getCPtr(panoramaStateListener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void addPanoramaStatusListener(IPanoramaStatusListenerProxy panoramaStatusListener) {
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_addPanoramaStatusListener(swigCPtr, IPanoramaStatusListenerProxy.getCPtr(panoramaStatusListener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void removePanoramaStatusListener(IPanoramaStatusListenerProxy panoramaStatusListener) {
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_removePanoramaStatusListener(swigCPtr, IPanoramaStatusListenerProxy.getCPtr(panoramaStatusListener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void startPanorama(ICaptureParameterVector captureParameters) {
    // The parameter vector is handed over by handle; stopPanorama is the matching call that takes
    // no parameters.
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_startPanorama(swigCPtr, ICaptureParameterVector.GetHandle(captureParameters));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void stopPanorama() {
    VisionNative.CSharp_ICameraFeaturePanoramaProxy_stopPanorama(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public IPanoramaEstimateProxy estimatePanorama(ICaptureParameterVector captureParameters) {
    IntPtr cPtr = VisionNative.CSharp_ICameraFeaturePanoramaProxy_estimatePanorama(swigCPtr, ICaptureParameterVector.GetHandle(captureParameters));
    // The estimate wrapper is created with ownership set, unlike the non-owning capture and
    // feature wrappers, so the native estimate is tied to that wrapper; a zero pointer gives null.
    IPanoramaEstimateProxy ret = (cPtr == IntPtr.Zero) ? null : new IPanoramaEstimateProxy(cPtr, true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  virtual public PanoramaStateProxy getPanoramaState() {
  // The native integer is cast to the enum without checking that it names a member.
  PanoramaStateProxy ret = (PanoramaStateProxy)VisionNative.CSharp_ICameraFeaturePanoramaProxy_getPanoramaState(swigCPtr);
  if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
