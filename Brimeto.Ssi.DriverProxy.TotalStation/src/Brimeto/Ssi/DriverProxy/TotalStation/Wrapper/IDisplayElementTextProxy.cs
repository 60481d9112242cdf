/*
 * Wraps a native text display element and exposes its start point and text to managed code. It
 * keeps its own native pointer and passes the upcast pointer to the display element base. Every
 * accessor rethrows any pending native exception after its call, and Dispose deletes at this level
 * first and then chains to the base.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDisplayElementTextProxy : IDisplayElementProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer and the ownership flag, and this class keeps the raw text
  /// pointer.
  /// </summary>
  internal IDisplayElementTextProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IDisplayElementTextProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal new static HandleRef GetCPtr(IDisplayElementTextProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IDisplayElementTextProxy() {
    Dispose();
  }

  /// <summary>
  /// If this wrapper owns the element, it deletes it here and clears the shared flag, so the base
  /// Dispose does not delete it again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDisplayElementTextProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal = false;
    if (obj is IDisplayElementTextProxy)
      equal = (((IDisplayElementTextProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual PointProxy getStartPoint() {
    // The wrapper is created as an owner, so the caller should dispose it to release the native
    // point.
    PointProxy ret = new PointProxy(NativeBindings.IDisplayElementTextProxy_getStartPoint(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setStartPoint(PointProxy point) {
    NativeBindings.IDisplayElementTextProxy_setStartPoint(swigCPtr, PointProxy.GetCPtr(point));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual string getText() {
    // The string comes from the native binding, and any native error surfaces as an exception only
    // after the value has been fetched.
    string ret = NativeBindings.IDisplayElementTextProxy_getText(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setText(string text) {
    // The exception check runs after the native call, so a failed set is reported when this method
    // returns.
    NativeBindings.IDisplayElementTextProxy_setText(swigCPtr, text);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
