/*
 * Managed wrapper for a native Cateye sticker target, usable anywhere an IPrismWithSizeTargetProxy
 * is expected. It defines no target-specific calls, only lifetime and identity handling for its
 * native pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class ICateyeStickerTargetProxy : IPrismWithSizeTargetProxy {
  private HandleRef swigCPtr;

  internal static new HandleRef HandleOf(ICateyeStickerTargetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICateyeStickerTargetProxy() {  Dispose();  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICateyeStickerTarget(swigCPtr);
        }
        // The handle is zeroed whether or not this proxy owned the object, so later Dispose calls
        // skip straight to the base class.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    // Objects that are not this proxy type never compare equal, whatever they wrap.
    if (obj is ICateyeStickerTargetProxy) {
      equal = (swigCPtr.Handle.ToInt64() == ((ICateyeStickerTargetProxy)obj).swigCPtr.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  internal ICateyeStickerTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICateyeStickerTarget_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
}

}
