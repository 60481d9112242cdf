/*
 * Wraps a native remaining-runtime info object as a derived proxy of ILongServiceInfo, with no
 * members beyond pointer lifetime and identity.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IRuntimeLeftInfoProxy : ILongServiceInfo {
  private HandleRef swigCPtr;

  /// <summary>
  /// Two pointers are held: the base gets the upcast form, and this class keeps the derived one
  /// used for delete.
  /// </summary>
  internal IRuntimeLeftInfoProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IRuntimeLeftInfoProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IRuntimeLeftInfoProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IRuntimeLeftInfoProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Only an owning wrapper deletes; a wrapper made with cMemoryOwn false just zeroes its
        // handle and then lets the base do the same.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IRuntimeLeftInfoProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (null == obj || !(obj is IRuntimeLeftInfoProxy)) {
      return false;
    }
    return ((IRuntimeLeftInfoProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

}

}
