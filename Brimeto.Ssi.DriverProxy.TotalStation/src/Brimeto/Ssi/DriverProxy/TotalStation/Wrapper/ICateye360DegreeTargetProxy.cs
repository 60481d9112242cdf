/*
 * Wraps a native Cateye 360-degree target as a prism-with-size target proxy. It adds no members of
 * its own, only pointer bookkeeping, native deletion on Dispose when it owns the object, and
 * address-based equality.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class ICateye360DegreeTargetProxy : IPrismWithSizeTargetProxy {
  private HandleRef swigCPtr;

  internal static new HandleRef HandleOf(ICateye360DegreeTargetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICateye360DegreeTargetProxy() {  Dispose();  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICateye360DegreeTarget(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICateye360DegreeTargetProxy) {
      equal = (swigCPtr.Handle.ToInt64() == ((ICateye360DegreeTargetProxy)obj).swigCPtr.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The upcast pointer feeds the base chain so inherited IPrismWithSizeTargetProxy calls work on
  /// this object, while this class keeps the original pointer for its own deletion.
  /// </summary>
  internal ICateye360DegreeTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICateye360DegreeTarget_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }
}

}
