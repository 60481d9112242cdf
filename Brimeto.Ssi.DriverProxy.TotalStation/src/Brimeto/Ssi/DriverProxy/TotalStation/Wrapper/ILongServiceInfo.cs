/*
 * Wraps a native service-info object whose value comes back as a 32-bit int, derived from
 * IServiceInfoProxy with its own pointer kept beside the upcast one held by the base.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ILongServiceInfo : IServiceInfoProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer converted by ILongServiceInfo_SWIGUpcast, while swigCPtr keeps the
  /// unconverted one that getValue and the delete call use.
  /// </summary>
  internal ILongServiceInfo(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ILongServiceInfo_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ILongServiceInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ILongServiceInfo() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ILongServiceInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ILongServiceInfo)
      equal = (((ILongServiceInfo)obj).swigCPtr.Handle == swigCPtr.Handle);
    return equal;
  }
  
  /// <summary>
  /// The hash is the pointer cut to 32 bits; Equals matches only another ILongServiceInfo with the
  /// same pointer.
  /// </summary>
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual int getValue() {
    int ret = NativeBindings.ILongServiceInfo_getValue(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
