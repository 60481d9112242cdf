/*
 * Wraps a native next-service-date info object as an ILongLongServiceInfo subclass, frees it in
 * Dispose or the finalizer, and compares wrappers by native address.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{

public class INextServiceDateInfoProxy : ILongLongServiceInfo {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer returned by the upcast binding, while this class keeps cPtr itself.
  /// </summary>
  internal INextServiceDateInfoProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.INextServiceDateInfoProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(INextServiceDateInfoProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~INextServiceDateInfoProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before deleting, so a later Dispose or the finalizer skips the delete.
          swigCMemOwn = false;
          NativeBindings.delete_INextServiceDateInfoProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Two distinct wrappers are equal when they hold the same native address.
  /// </summary>
  public override bool Equals(object obj) {
    bool equal = false;
    if (obj as INextServiceDateInfoProxy != null)
      equal = (((INextServiceDateInfoProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
}

}
