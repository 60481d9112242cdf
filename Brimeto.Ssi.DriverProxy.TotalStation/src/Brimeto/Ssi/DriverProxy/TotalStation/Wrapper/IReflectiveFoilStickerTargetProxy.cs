/*
 * Wraps a native reflective foil sticker target as a derived proxy of the prism-with-size target
 * wrapper. The constructor hands the base an upcast pointer while this class keeps the derived
 * pointer, and Dispose deletes through the derived pointer before letting the base clear its own
 * handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IReflectiveFoilStickerTargetProxy : IPrismWithSizeTargetProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer so its native calls address the base part of the object;
  /// this class keeps the original pointer.
  /// </summary>
  internal IReflectiveFoilStickerTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IReflectiveFoilStickerTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IReflectiveFoilStickerTargetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IReflectiveFoilStickerTargetProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // swigCMemOwn belongs to the base; clearing it here makes base.Dispose see false and skip
        // deleting the same native object again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IReflectiveFoilStickerTargetProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (null == obj || !(obj is IReflectiveFoilStickerTargetProxy)) {
      return false;
    }
    return ((IReflectiveFoilStickerTargetProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

}

}
