/*
 * Base wrapper for a native display element: it holds the native pointer and an ownership flag
 * that subclasses read and clear. Instance accessors fetch the bounds and the element type. Two
 * static helpers ask the native side for the text or bitmap view of an element and return a
 * non-owning wrapper, or null when the native call gives back a zero pointer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDisplayElementProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// The flag is protected so that subclass Dispose methods can clear it before they delete, which
  /// leaves this class's Dispose with nothing left to delete.
  /// </summary>
  protected bool swigCMemOwn;

  internal IDisplayElementProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IDisplayElementProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IDisplayElementProxy() {
    Dispose();
  }

  /// <summary>
  /// This Dispose deletes the native object only when the wrapper still owns it. It then zeroes the
  /// handle so that later calls do nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDisplayElementProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal = false;
    if (obj is IDisplayElementProxy)
      equal = (((IDisplayElementProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual RectangleProxy getBounds() {
    // The rectangle wrapper owns the native value it is given and deletes it when it is disposed.
    RectangleProxy ret = new RectangleProxy(NativeBindings.IDisplayElementProxy_getBounds(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual DisplayElementTypeProxy getDisplayElementType() {
    // The native integer is cast straight to the enum with no range check.
    DisplayElementTypeProxy ret = (DisplayElementTypeProxy)NativeBindings.IDisplayElementProxy_getDisplayElementType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// A null iObj is passed to the native side as a zero pointer. A zero result maps to null, and a
  /// non-zero result is wrapped with ownership false, so disposing it never deletes the element
  /// that iObj still refers to.
  /// </summary>
  public static IDisplayElementTextProxy getDisplayElementText(IDisplayElementProxy iObj) {
    IntPtr cPtr = NativeBindings.IDisplayElementProxy_getDisplayElementText(IDisplayElementProxy.GetCPtr(iObj));
    IDisplayElementTextProxy ret = (cPtr == IntPtr.Zero) ? null : new IDisplayElementTextProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IDisplayElementBitmapProxy getDisplayElementBitmap(IDisplayElementProxy iObj) {
    IntPtr cPtr = NativeBindings.IDisplayElementProxy_getDisplayElementBitmap(IDisplayElementProxy.GetCPtr(iObj));
    IDisplayElementBitmapProxy ret = (cPtr == IntPtr.Zero) ? null : new IDisplayElementBitmapProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
