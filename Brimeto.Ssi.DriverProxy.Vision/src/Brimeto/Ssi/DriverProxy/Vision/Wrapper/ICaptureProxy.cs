/*
 * Wraps a native capture object. It can report the capture type and clone the native object into a
 * new wrapper that owns the copy. Dispose deletes the native object only when this wrapper owns
 * it, and then zeroes the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class ICaptureProxy : IDisposable {
  HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ICaptureProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ICaptureProxy obj) {
    // A null wrapper gives a zero handle rather than throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICaptureProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICaptureProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICaptureProxy) {
      HandleRef pointer = ((ICaptureProxy)obj).swigCPtr;
      // Two wrappers are equal when they hold the same native pointer.
      equal = (swigCPtr.Handle.ToInt64() == pointer.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  // Methods & Getters //

  public virtual CaptureTypeProxy getCaptureType() {
    CaptureTypeProxy ret = (CaptureTypeProxy)VisionNative.CSharp_ICaptureProxy_getCaptureType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual ICaptureProxy clone() {
    IntPtr cPtr = VisionNative.CSharp_ICaptureProxy_clone(swigCPtr);
    // A zero pointer from the native clone becomes null. Otherwise the new wrapper owns the copy,
    // so disposing it deletes the copy and leaves the original untouched. The wrapper is always of
    // type ICaptureProxy itself.
    ICaptureProxy ret = (cPtr == IntPtr.Zero) ? null : new ICaptureProxy(cPtr, true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
