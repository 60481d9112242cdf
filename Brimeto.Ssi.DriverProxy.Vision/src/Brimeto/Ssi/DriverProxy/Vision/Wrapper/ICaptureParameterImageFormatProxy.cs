/*
 * Wraps a native image capture parameter that selects the image format. Callers can list the
 * supported format types, test one type, create a new format object for a type, and get, set or
 * fetch the default format. Type queries pass enum values as ints, while formats travel as
 * IImageFormatProxy wrappers. createImageFormat gives ownership to the caller, and getImageFormat
 * and getDefaultImageFormat return borrowed wrappers. A pending native error is rethrown after
 * each call.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  
  public class ICaptureParameterImageFormatProxy : IImageCaptureParameterProxy {
    private HandleRef swigCPtr;
    
    /// <summary>
    /// The base class keeps the converted pointer, and this class keeps the original pointer for
    /// the format-specific native calls.
    /// </summary>
    public ICaptureParameterImageFormatProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterImageFormatProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    /// <summary>
    /// Other wrappers call this to get the native pointer of a parameter, and null becomes a zero
    /// pointer.
    /// </summary>
    public static HandleRef getCPtr(ICaptureParameterImageFormatProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    /// <summary>
    /// Runs Dispose if the caller never did. An explicit Dispose suppresses finalization, so this
    /// path is then skipped.
    /// </summary>
    ~ICaptureParameterImageFormatProxy() {
      Dispose();
    }
    
    public override void Dispose() {
      // Locking the instance serializes Dispose calls on it, so the handle check and the flag
      // update happen together.
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICaptureParameterImageFormatProxy(swigCPtr);
          }
          // The handle is zeroed for owning and borrowing proxies alike, so Equals and GetHashCode
          // then see address zero.
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }
    
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICaptureParameterImageFormatProxy) {
        IntPtr otherCPtr = ((ICaptureParameterImageFormatProxy)obj).swigCPtr.Handle;
        equal = (this.swigCPtr.Handle.ToInt64() == otherCPtr.ToInt64());
      }
      
      return equal;
    }

    public override int GetHashCode() {
      return (int) this.swigCPtr.Handle.ToInt64();
    }
    

    public virtual ImageFormatTypeVector listSupportedImageFormatTypes() {
      // The vector is created as owner and frees the native list when disposed.
      ImageFormatTypeVector ret = new ImageFormatTypeVector(VisionNative.CSharp_ICaptureParameterImageFormatProxy_listSupportedImageFormatTypes(swigCPtr), true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual bool isSupported(ImageFormatTypeProxy imageFormatType) {
      bool ret = VisionNative.CSharp_ICaptureParameterImageFormatProxy_isSupported(swigCPtr, (int)imageFormatType);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual IImageFormatProxy createImageFormat(ImageFormatTypeProxy imageFormatType) {
      IntPtr cPtr = VisionNative.CSharp_ICaptureParameterImageFormatProxy_createImageFormat(swigCPtr, (int)imageFormatType);
      // A created format is owned by the returned proxy, and a zero pointer yields null.
      IImageFormatProxy ret = (cPtr == IntPtr.Zero) ? null : new IImageFormatProxy(cPtr, true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual IImageFormatProxy getImageFormat() {
      IntPtr cPtr = VisionNative.CSharp_ICaptureParameterImageFormatProxy_getImageFormat(swigCPtr);
      // The current format is returned as a borrowed proxy, and disposing it does not delete the
      // native format.
      IImageFormatProxy ret = (cPtr == IntPtr.Zero) ? null : new IImageFormatProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual void setImageFormat(IImageFormatProxy format) {
      // IImageFormatProxy.getCPtr turns a null format into a zero pointer instead of throwing.
      VisionNative.CSharp_ICaptureParameterImageFormatProxy_setImageFormat(swigCPtr, IImageFormatProxy.getCPtr(format));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }
    
    public virtual IImageFormatProxy getDefaultImageFormat() {
      IntPtr cPtr = VisionNative.CSharp_ICaptureParameterImageFormatProxy_getDefaultImageFormat(swigCPtr);
      IImageFormatProxy ret = (cPtr == IntPtr.Zero) ? null : new IImageFormatProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

  }

}
