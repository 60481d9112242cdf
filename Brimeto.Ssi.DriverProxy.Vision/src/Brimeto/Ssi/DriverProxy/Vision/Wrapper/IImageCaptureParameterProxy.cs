/*
 * Wraps a native image capture parameter as a specialization of ICaptureParameterProxy. The
 * constructor gives the base an upcast pointer and keeps the original pointer for this type's own
 * native calls, so each level holds the pointer its own calls use. Equality and hashing compare
 * that original address.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
using static Brimeto.Ssi.DriverProxy.Vision.Wrapper.VisionNative;

public class IImageCaptureParameterProxy : ICaptureParameterProxy {
  private HandleRef swigCPtr;

  internal IImageCaptureParameterProxy(IntPtr cPtr, bool cMemoryOwn) : base(CSharp_IImageCaptureParameterProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IImageCaptureParameterProxy obj) {
    switch (obj != null ? 0 : 1) {
      case 0: return obj.swigCPtr;
      default: return new HandleRef(null, IntPtr.Zero);
    }
  }
  
  ~IImageCaptureParameterProxy() {
    Dispose();
  }
  
  /// <summary>
  /// When owning, deletes through this type's native destructor and clears the inherited ownership
  /// flag first, so base.Dispose then sees swigCMemOwn false for the same native object.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      while (swigCPtr.Handle != IntPtr.Zero) {
        switch (swigCMemOwn ? 0 : 1) {
          case 0:
            swigCMemOwn = false;
            CSharp_delete_IImageCaptureParameterProxy(swigCPtr);
            break;
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
        break;
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
  
  public override bool Equals(Object obj) {
    switch (((obj is IImageCaptureParameterProxy) && (((IImageCaptureParameterProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64())) ? 0 : 1) {
      default: return true;
      case 1: return false;
    }
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
}

}
