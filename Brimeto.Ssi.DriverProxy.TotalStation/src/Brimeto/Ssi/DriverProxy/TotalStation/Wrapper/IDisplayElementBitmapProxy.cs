/*
 * Wraps a native bitmap display element so managed code can read its size limits and stream
 * length, move its start point and hand it pixel data. The class keeps its own native handle, and
 * the base class holds the pointer produced by the upcast binding. Each accessor makes one native
 * call and then rethrows any exception the native side left pending in ExceptionState before it
 * returns. Dispose releases this level's handle first and then chains to the base, which shares
 * the ownership flag.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDisplayElementBitmapProxy : IDisplayElementProxy {
  /// <summary>
  /// Pointer to the native bitmap element, kept apart from the base class's private handle, which
  /// holds the upcast pointer instead.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer together with the ownership flag, while this class stores
  /// the raw pointer it was given, so each level of the hierarchy keeps a pointer of its own type.
  /// </summary>
  internal IDisplayElementBitmapProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IDisplayElementBitmapProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
  /// code throwing here.
  /// </summary>
  internal new static HandleRef GetCPtr(IDisplayElementBitmapProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IDisplayElementBitmapProxy() {
    Dispose();
  }

  /// <summary>
  /// The native object is deleted only when this wrapper owns it, and the flag is cleared before
  /// the delete, so a later call or the finalizer does not delete it twice. The base Dispose then
  /// sees the flag already false and only zeroes its own handle.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDisplayElementBitmapProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Two wrappers are equal when they hold the same native pointer, even if they are separate
  /// managed objects.
  /// </summary>
  public override bool Equals(System.Object obj) {
    bool equal = false;
    if (obj is IDisplayElementBitmapProxy)
      equal = (((IDisplayElementBitmapProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    // The hash comes from the same handle that Equals compares, so equal wrappers hash alike.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual int getMaxBitmapWidth() {
    int ret = NativeBindings.IDisplayElementBitmapProxy_getMaxBitmapWidth(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual int getMaxBitmapHeight() {
    int ret = NativeBindings.IDisplayElementBitmapProxy_getMaxBitmapHeight(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual int getStreamLength() {
    int ret = NativeBindings.IDisplayElementBitmapProxy_getStreamLength(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual PointProxy getStartPoint() {
    // The returned point wrapper is created as an owner, so disposing it deletes that native
    // point.
    PointProxy ret = new PointProxy(NativeBindings.IDisplayElementBitmapProxy_getStartPoint(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setStartPoint(PointProxy point) {
    NativeBindings.IDisplayElementBitmapProxy_setStartPoint(swigCPtr, PointProxy.GetCPtr(point));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Hands the element its one-bit page data; the array stays pinned for the native call.
  /// </summary>
  public virtual void setBitmap(byte[] bitmap) {
    // The handle is freed in the finally block even when a pending native exception is rethrown,
    // so the array is never left pinned.
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(bitmap, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      NativeBindings.IDisplayElementBitmapProxy_setBitmap(swigCPtr, new NativeBindings.NativeBuffer(handle.AddrOfPinnedObject(), (uint)bitmap.Length));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    } finally {
      handle.Free();
    }
  }

}

}
