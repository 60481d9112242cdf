/*
 * Wraps a native automatic-exposure object and adds no methods of its own, so callers use the
 * inherited getExposureType. Its Dispose deletes the native object through this class's entry
 * point and then lets IExposureProxy zero its own handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IExposureAutomaticProxy : IExposureProxy {
  HandleRef swigCPtr;

  /// <summary>
  /// IExposureProxy's constructor stores the upcast pointer and sets the shared ownership flag.
  /// </summary>
  internal IExposureAutomaticProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IExposureAutomaticProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IExposureAutomaticProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IExposureAutomaticProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // swigCMemOwn is shared with IExposureProxy. Clearing it here means base.Dispose below
        // only zeroes its handle and skips its own delete, so the native object is deleted exactly
        // once.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IExposureAutomaticProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IExposureAutomaticProxy) {
      HandleRef pointer = ((IExposureAutomaticProxy)obj).swigCPtr;
      equal = (swigCPtr.Handle.ToInt64() == pointer.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

}

}
