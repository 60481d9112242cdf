/*
 * Wraps a native extrinsic telescope-relative-to-instrument image property and mirrors the
 * camera-relative-to-telescope wrapper: it reports the property type and returns the
 * contract-level property behind it. The native pointer is stored twice, upcast in the base
 * wrapper and as the derived type here. The native calls in this class pass the derived one.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.ContractsProxy.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy : IImagingPropertyProxy {
  HandleRef swigCPtr;

  public IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    // Making this wrapper the HandleRef's owner keeps the garbage collector from finalizing it
    // while a native call that received swigCPtr is still running.
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy() {
    Dispose();
  }

  public override void Dispose() {
    // The lock on this instance keeps concurrent Dispose calls from both passing the ownership
    // check and deleting the native object twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (!(obj is IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public override ImagingPropertyTypeProxy getImagingPropertyType() {
    int ret = VisionNative.CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getImagingPropertyType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return (ImagingPropertyTypeProxy)ret;
  }

  public static IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy getContractProperty(
      IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy iObj) {
    IntPtr cPtr = VisionNative.CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getContractProperty(IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy.getCPtr(iObj));
    // The contract property wrapper does not own its native object, since cMemoryOwn is false. A
    // zero pointer from native code gives null.
    IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy ret = (cPtr == IntPtr.Zero) ? null : new IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
