/*
 * Base wrapper for a native image format object. It holds the native pointer and the ownership
 * flag that derived wrappers such as IImageFormatJpegProxy share, deletes the native object on
 * Dispose or finalization only when it owns it, and exposes the format type, cloning and a JPEG
 * view. Every native call is followed by a check of the pending-exception slot, which turns a
 * native error into a managed throw.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
public class IImageFormatProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Protected so a derived wrapper can clear it before deleting through its own pointer, which
  /// stops this class from deleting the same object again.
  /// </summary>
  protected bool swigCMemOwn;

  public IImageFormatProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IImageFormatProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImageFormatProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImageFormatProxy(swigCPtr);
        }
        // Zeroing the handle makes later Dispose calls skip the delete and makes Equals treat this
        // wrapper as the zero address.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImageFormatProxy) {
      equal = (((IImageFormatProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    } else {
      equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual ImageFormatTypeProxy getFormatType() {
    ImageFormatTypeProxy ret = (ImageFormatTypeProxy)VisionNative.CSharp_IImageFormatProxy_getFormatType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual IImageFormatProxy clone() {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImageFormatProxy_clone(swigCPtr);
    // Ownership is true: the copy belongs to this wrapper and is deleted when it is disposed or
    // finalized. The wrapper is always typed as the base class; getIImageFormatJpeg gives the JPEG
    // view.
    IImageFormatProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImageFormatProxy(cPtr, true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImageFormatJpegProxy getIImageFormatJpeg(IImageFormatProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImageFormatProxy_getIImageFormatJpeg(IImageFormatProxy.getCPtr(iObj));
    // The JPEG view does not own the object, so disposing it never deletes the native format.
    IImageFormatJpegProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImageFormatJpegProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
