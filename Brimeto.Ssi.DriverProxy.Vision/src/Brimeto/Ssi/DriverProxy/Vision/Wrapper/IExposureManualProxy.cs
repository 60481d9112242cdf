/*
 * Wraps a native manual-exposure object. It reads the allowed minimum and maximum exposure time
 * and the current time, all in milliseconds as doubles, and sets the current time. Each call
 * rethrows any exception the native side left pending. Disposal deletes the object through this
 * class's entry point before IExposureProxy zeroes its own handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IExposureManualProxy : IExposureProxy {
  HandleRef swigCPtr;

  /// <summary>
  /// The upcast pointer goes to IExposureProxy, and this class keeps cPtr for its manual-exposure
  /// calls.
  /// </summary>
  internal IExposureManualProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IExposureManualProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IExposureManualProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IExposureManualProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Because the shared flag is cleared here, IExposureProxy.Dispose finds it false and does
        // not delete the object a second time.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IExposureManualProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IExposureManualProxy) {
      // Equality uses this class's pointer, not the upcast one held by the base.
      HandleRef pointer = ((IExposureManualProxy)obj).swigCPtr;
      equal = (swigCPtr.Handle.ToInt64() == pointer.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  // Methods & Getters //

  public virtual double getMinExposureMilliseconds() {
    double ret = VisionNative.CSharp_IExposureManualProxy_getMinExposureMilliseconds(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual double getMaxExposureMilliseconds() {
    double ret = VisionNative.CSharp_IExposureManualProxy_getMaxExposureMilliseconds(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual double getMilliseconds() {
    double ret = VisionNative.CSharp_IExposureManualProxy_getMilliseconds(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual void setMilliseconds(double milliseconds) {
    // The value is passed as given, and this wrapper does not compare it with the minimum or
    // maximum. Any error the native call records is rethrown on the next line.
    VisionNative.CSharp_IExposureManualProxy_setMilliseconds(swigCPtr, milliseconds);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
