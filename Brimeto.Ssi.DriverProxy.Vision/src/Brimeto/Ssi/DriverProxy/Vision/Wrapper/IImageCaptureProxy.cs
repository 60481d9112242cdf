/*
 * Wraps a native image capture object so managed code can read its encoded stream, dimensions,
 * format, timestamp and imaging properties. The constructor gives the base class a pointer
 * converted to the base type and keeps the original pointer for this class's own native calls.
 * Each getter makes one native call and then checks the shared pending-exception slot, rethrowing
 * anything the native side recorded, so a native failure surfaces as a managed exception rather
 * than as a returned value. Wrappers handed out for properties or casts never own their native
 * objects.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
public class IImageCaptureProxy : ICaptureProxy {
  /// <summary>
  /// Native pointer as this class sees it, which may differ from the base-class pointer; it is
  /// reset to zero once Dispose has run.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImageCaptureProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImageCaptureProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static System.Runtime.InteropServices.HandleRef getCPtr(IImageCaptureProxy obj) {
    // A null wrapper maps to a zero pointer, so static helpers can pass null straight through to
    // native code.
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImageCaptureProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        // Only an owning wrapper deletes the native object; clearing the flag before the delete
        // and zeroing the handle after it make a repeated Dispose skip the delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImageCaptureProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImageCaptureProxy) {
      // Equality is identity of the native object: two wrappers around the same address are equal,
      // and two disposed wrappers, both at zero, are equal too.
      equal = (((IImageCaptureProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    } else {
      equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    // Truncates the 64-bit address to an int, so distinct objects may collide, but wrappers that
    // are equal always hash alike.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual int getStreamLength() {
    int ret = VisionNative.CSharp_IImageCaptureProxy_getStreamLength(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Copies the capture's stream into the buffer, which stays pinned for the native call, and returns the number of
  /// bytes written.
  /// </summary>
  public virtual int getStream(byte[] buffer) {
    // Pinning stops the garbage collector from moving the array while native code writes through
    // its address; the finally frees the pin even when the native call or a pending exception
    // throws.
    System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      // Native code receives the pinned address and the array length as a uint; a 4096-byte buffer
      // passes 4096.
      int ret = VisionNative.CSharp_IImageCaptureProxy_getStream(swigCPtr, new VisionNative.ArrayHandle(handle.AddrOfPinnedObject(), (uint)buffer.Length));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    } finally {
      handle.Free();
    }
  }

  public virtual uint getWidth() {
    uint ret = VisionNative.CSharp_IImageCaptureProxy_getWidth(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual uint getHeight() {
    uint ret = VisionNative.CSharp_IImageCaptureProxy_getHeight(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual ImageFormatTypeProxy getFormat() {
    ImageFormatTypeProxy ret = (ImageFormatTypeProxy)VisionNative.CSharp_IImageCaptureProxy_getFormat(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual long getTimeStamp() {
    long ret = VisionNative.CSharp_IImageCaptureProxy_getTimeStamp(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual bool hasProperty(ImagingPropertyTypeProxy type) {
    bool ret = VisionNative.CSharp_IImageCaptureProxy_hasProperty(swigCPtr, (int)type);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual IImagingPropertyProxy getProperty(ImagingPropertyTypeProxy type) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImageCaptureProxy_getProperty(swigCPtr, (int)type);
    // Created with ownership false, so disposing or finalizing this wrapper never deletes the
    // native property; a zero pointer becomes null.
    IImagingPropertyProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagingPropertyProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImageCaptureProxy getIImageCapture(ICaptureProxy iObj) {
    // Static so it accepts any ICaptureProxy, including null, which reaches native code as a zero
    // pointer; a zero result becomes null and any other result gets a non-owning wrapper.
    global::System.IntPtr cPtr = VisionNative.CSharp_IImageCaptureProxy_getIImageCapture(ICaptureProxy.getCPtr(iObj));
    IImageCaptureProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImageCaptureProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
