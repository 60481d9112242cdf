/*
 * Wraps a native service-info object that yields a 64-bit value, as a subtype of IServiceInfoProxy
 * that keeps its own pointer beside the upcast pointer given to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ILongLongServiceInfo : IServiceInfoProxy {
  private HandleRef swigCPtr;

  internal ILongLongServiceInfo(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ILongLongServiceInfo_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ILongLongServiceInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ILongLongServiceInfo() {
    Dispose();
  }

  /// <summary>
  /// Deletes through this type's own native delete, then calls base.Dispose, which sees swigCMemOwn
  /// already false.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ILongLongServiceInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ILongLongServiceInfo)
      equal = (((ILongLongServiceInfo)obj).swigCPtr.Handle == swigCPtr.Handle);
    return equal;
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Any exception left pending by the native call is rethrown here instead of returning ret.
  /// </summary>
  public virtual long getValue() {
    long ret = NativeBindings.ILongLongServiceInfo_getValue(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
