/*
 * Base wrapper for native exposure objects. It holds the upcast pointer and the ownership flag
 * that IExposureAutomaticProxy and IExposureManualProxy share. getExposureType returns the native
 * exposure type as ExposureTypeProxy. Dispose deletes the object only while the flag is set.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IExposureProxy : IDisposable {
  HandleRef swigCPtr;
  /// <summary>
  /// The flag is protected so derived wrappers can clear it in their Dispose before calling this
  /// one, which stops a second delete.
  /// </summary>
  protected bool swigCMemOwn;

  internal IExposureProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IExposureProxy obj) {
    // Internal, so only this assembly can take the raw handle. A null wrapper yields a zero
    // handle.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IExposureProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IExposureProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IExposureProxy) {
      HandleRef pointer = ((IExposureProxy)obj).swigCPtr;
      equal = (swigCPtr.Handle.ToInt64() == pointer.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  // Methods & Getters //

  public virtual ExposureTypeProxy getExposureType() {
    // The int from native code is cast to the enum without checking that it names a defined
    // member.
    ExposureTypeProxy ret = (ExposureTypeProxy)VisionNative.CSharp_IExposureProxy_getExposureType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
