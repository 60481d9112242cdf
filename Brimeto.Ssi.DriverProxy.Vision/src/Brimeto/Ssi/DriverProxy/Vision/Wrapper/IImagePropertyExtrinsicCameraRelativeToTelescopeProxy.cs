/*
 * Wraps a native extrinsic camera-relative-to-telescope image property, reports its property type
 * and exposes the contract-level property object behind it. getImagingPropertyType overrides the
 * base version and queries the native object through the derived pointer. getContractProperty is
 * static and takes the wrapper as an argument, so it can be called with null. Its result wraps a
 * native object without owning it.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.ContractsProxy.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IImagePropertyExtrinsicCameraRelativeToTelescopeProxy : IImagingPropertyProxy {
  HandleRef swigCPtr;

  public IImagePropertyExtrinsicCameraRelativeToTelescopeProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImagePropertyExtrinsicCameraRelativeToTelescopeProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyExtrinsicCameraRelativeToTelescopeProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (!(obj is IImagePropertyExtrinsicCameraRelativeToTelescopeProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((IImagePropertyExtrinsicCameraRelativeToTelescopeProxy)obj).swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Hashes by truncating the 64-bit native address to int. For example, 0x100000010 gives 0x10.
  /// Equal addresses still give equal hashes, which keeps this consistent with Equals.
  /// </summary>
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public override ImagingPropertyTypeProxy getImagingPropertyType() {
    int ret = VisionNative.CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getImagingPropertyType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    // The native integer is cast straight to the enum without being checked against the defined
    // members.
    return (ImagingPropertyTypeProxy)ret;
  }

  public static IExtrinsicCameraRelativeToTelescopeImagePropertyProxy getContractProperty(
      IImagePropertyExtrinsicCameraRelativeToTelescopeProxy iObj) {
    // getCPtr turns a null iObj into a zero handle, so null reaches the native function instead of
    // raising a NullReferenceException here.
    IntPtr cPtr = VisionNative.CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getContractProperty(IImagePropertyExtrinsicCameraRelativeToTelescopeProxy.getCPtr(iObj));
    IExtrinsicCameraRelativeToTelescopeImagePropertyProxy ret = (cPtr == IntPtr.Zero) ? null : new IExtrinsicCameraRelativeToTelescopeImagePropertyProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
