/*
 * Wraps a native white-balance capture parameter. The owned flag decides whether Dispose deletes
 * the native object or only forgets the pointer. Each method calls its VisionNative entry point
 * and then checks for a pending native exception, which it rethrows as a managed exception.
 * White-balance types are passed as int values and cast back to WhiteBalanceTypeProxy.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class ICaptureParameterWhiteBalanceProxy : IDisposable {
  HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ICaptureParameterWhiteBalanceProxy(IntPtr cPtr, bool cMemoryOwn) {
    // When cMemoryOwn is false, the native object belongs elsewhere, and this wrapper never
    // deletes it.
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ICaptureParameterWhiteBalanceProxy obj) {
    // A null wrapper maps to a zero handle, so a null argument reaches native code as a null
    // pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICaptureParameterWhiteBalanceProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICaptureParameterWhiteBalanceProxy(swigCPtr);
        }
        // The handle is zeroed even when the wrapper does not own the object, so later calls
        // through this wrapper pass a zero pointer.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICaptureParameterWhiteBalanceProxy) {
      HandleRef pointer = ((ICaptureParameterWhiteBalanceProxy)obj).swigCPtr;
      // Pointer identity decides equality, not the parameter's contents.
      equal = (swigCPtr.Handle.ToInt64() == pointer.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  // Methods & Getters //

  public virtual WhiteBalanceTypeVector listSupportedWhiteBalanceTypes() {
    // The returned list is wrapped with ownership true, so the caller should dispose the vector.
    WhiteBalanceTypeVector ret = new WhiteBalanceTypeVector(VisionNative.CSharp_ICaptureParameterWhiteBalanceProxy_listSupportedWhiteBalanceTypes(swigCPtr), true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(WhiteBalanceTypeProxy whiteBalanceType) {
    // The enum crosses the boundary as its int value.
    bool ret = VisionNative.CSharp_ICaptureParameterWhiteBalanceProxy_isSupported(swigCPtr, (int)whiteBalanceType);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual WhiteBalanceTypeProxy getWhiteBalanceType() {
    WhiteBalanceTypeProxy ret = (WhiteBalanceTypeProxy)VisionNative.CSharp_ICaptureParameterWhiteBalanceProxy_getWhiteBalanceType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual void setWhiteBalanceType(WhiteBalanceTypeProxy whiteBalanceType) {
    VisionNative.CSharp_ICaptureParameterWhiteBalanceProxy_setWhiteBalanceType(swigCPtr, (int)whiteBalanceType);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
