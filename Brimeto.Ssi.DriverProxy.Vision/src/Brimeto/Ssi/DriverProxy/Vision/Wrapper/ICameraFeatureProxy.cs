/*
 * Base wrapper for a native camera feature: it holds the native handle and an ownership flag,
 * deletes the native object on disposal or finalization when it owns it, and answers queries
 * common to all features such as feature type and supported capture-parameter types. Static
 * lookups convert a general feature into its image, video, focus or panorama form through native
 * calls and return a non-owning wrapper or null. Derived wrappers pass an upcast pointer into this
 * constructor and share the protected ownership flag, clearing it before they call this Dispose so
 * the native object is deleted only once.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ICameraFeatureProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True means disposal must delete the native object; it is cleared at the first delete so no
  /// later Dispose in this class or a derived one deletes again.
  /// </summary>
  protected bool swigCMemOwn;

  public ICameraFeatureProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so the static lookups pass zero to native code instead
  /// of failing in managed code.
  /// </summary>
  public static HandleRef getCPtr(ICameraFeatureProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICameraFeatureProxy() {
    Dispose();
  }

  virtual public void Dispose() {
    lock(this) {
      // A zero handle marks an already disposed wrapper, so repeated Dispose calls leave the
      // native object alone.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICameraFeatureProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Suppressing finalization after an explicit Dispose keeps the finalizer from running
      // Dispose again later.
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    return this == obj || (obj is ICameraFeatureProxy o && swigCPtr.Handle.ToInt64() == o.swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  virtual public CameraFeatureTypeProxy getFeatureType() {
  CameraFeatureTypeProxy ret = (CameraFeatureTypeProxy)VisionNative.CSharp_ICameraFeatureProxy_getFeatureType(swigCPtr);
  if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  virtual public CaptureParameterTypeVector listSupportedCaptureParameterTypes() {
    // The vector is created with ownership set, so its native storage belongs to the returned
    // wrapper.
    CaptureParameterTypeVector ret = new CaptureParameterTypeVector(VisionNative.CSharp_ICameraFeatureProxy_listSupportedCaptureParameterTypes(swigCPtr), true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  virtual public bool isSupported(CaptureParameterTypeProxy captureParameterType) {
    // The enum goes to native code as its raw integer, named member or not.
    bool ret = VisionNative.CSharp_ICameraFeatureProxy_isSupported(swigCPtr, (int)captureParameterType);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  virtual public ICaptureParameterProxy createCaptureParameter(CaptureParameterTypeProxy type) {
    IntPtr cPtr = VisionNative.CSharp_ICameraFeatureProxy_createCaptureParameter(swigCPtr, (int)type);
    // The new parameter wrapper owns its native object; a zero pointer from native code becomes
    // null rather than a wrapper around address zero.
    ICaptureParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new ICaptureParameterProxy(cPtr, true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICameraFeatureImageProxy getCameraFeatureImage(ICameraFeatureProxy iObj) {
    // Native code does the conversion; the result is wrapped without ownership, so disposing it
    // frees nothing, and a zero pointer gives null, the same pattern used by the video, focus and
    // panorama lookups below.
    IntPtr cPtr = VisionNative.CSharp_ICameraFeatureProxy_getCameraFeatureImage(ICameraFeatureProxy.getCPtr(iObj));
    ICameraFeatureImageProxy ret = (cPtr == IntPtr.Zero) ? null : new ICameraFeatureImageProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICameraFeatureVideoProxy getCameraFeatureVideo(ICameraFeatureProxy iObj) {
    IntPtr cPtr = VisionNative.CSharp_ICameraFeatureProxy_getCameraFeatureVideo(ICameraFeatureProxy.getCPtr(iObj));
    ICameraFeatureVideoProxy ret = (cPtr == IntPtr.Zero) ? null : new ICameraFeatureVideoProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICameraFeatureFocusProxy getCameraFeatureFocus(ICameraFeatureProxy iObj) {
    IntPtr cPtr = VisionNative.CSharp_ICameraFeatureProxy_getCameraFeatureFocus(ICameraFeatureProxy.getCPtr(iObj));
    ICameraFeatureFocusProxy ret = (cPtr == IntPtr.Zero) ? null : new ICameraFeatureFocusProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICameraFeaturePanoramaProxy getCameraFeaturePanorama(ICameraFeatureProxy iObj) {
    IntPtr cPtr = VisionNative.CSharp_ICameraFeatureProxy_getCameraFeaturePanorama(ICameraFeatureProxy.getCPtr(iObj));
    ICameraFeaturePanoramaProxy ret = (cPtr == IntPtr.Zero) ? null : new ICameraFeaturePanoramaProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
