/*
 * Wraps a native camera focus feature so managed code can register focus-state listeners, read the
 * current focus state, and ask the camera to focus on a point in the image or at a distance. Each
 * wrapper keeps two views of one native object: its own focus handle for the calls here, and the
 * upcast handle held by the base feature wrapper. Every call passes the handle to a native entry
 * point and then rethrows any exception the native side left pending, so native failures surface
 * as managed exceptions straight after the call.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ICameraFeatureFocusProxy : ICameraFeatureProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted natively to the feature base type, while this class
  /// keeps the original pointer for the focus-specific calls.
  /// </summary>
  public ICameraFeatureFocusProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICameraFeatureFocusProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ICameraFeatureFocusProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICameraFeatureFocusProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Clearing the shared ownership flag before the native delete means the base Dispose,
        // called at the end, finds no ownership and does not delete the same object again through
        // its upcast handle.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICameraFeatureFocusProxy(swigCPtr);
        }
        // A zero handle marks this wrapper as disposed, so a repeated Dispose skips the delete.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return this == obj || (obj is ICameraFeatureFocusProxy o && swigCPtr.Handle.ToInt64() == o.swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  virtual public void addFocusStateChangedListener(IFocusStateChangedListenerProxy listener) {
    VisionNative.CSharp_ICameraFeatureFocusProxy_addFocusStateChangedListener(swigCPtr, IFocusStateChangedListenerProxy.GetCPtr(listener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void removeFocusStateChangedListener(IFocusStateChangedListenerProxy listener) {
    VisionNative.CSharp_ICameraFeatureFocusProxy_removeFocusStateChangedListener(swigCPtr, IFocusStateChangedListenerProxy.GetCPtr(listener));
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public FocusStateProxy getCurrentFocusState() {
  // The native integer is cast straight to the enum, so a value with no named member passes
  // through unchecked.
  FocusStateProxy ret = (FocusStateProxy)VisionNative.CSharp_ICameraFeatureFocusProxy_getCurrentFocusState(swigCPtr);
  if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  virtual public bool canFocusToPixel() {
    bool ret = VisionNative.CSharp_ICameraFeatureFocusProxy_canFocusToPixel(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// All three values go to native code unchanged, with no range check on this side.
  /// </summary>
  virtual public void focusToPixel(double normalizedColumn, double normalizedRow, double normalizedRadius) {
    VisionNative.CSharp_ICameraFeatureFocusProxy_focusToPixel(swigCPtr, normalizedColumn, normalizedRow, normalizedRadius);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  virtual public void focusToDistance(double distance) {
    VisionNative.CSharp_ICameraFeatureFocusProxy_focusToDistance(swigCPtr, distance);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
