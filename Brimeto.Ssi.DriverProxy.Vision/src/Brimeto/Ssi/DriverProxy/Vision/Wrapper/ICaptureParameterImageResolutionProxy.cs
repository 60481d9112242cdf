/*
 * Wraps a native image capture parameter that selects the image resolution. Supported resolutions
 * can be listed as a vector or tested one at a time, and the current resolution can be read or
 * set. Each ResolutionProxy value crosses the boundary as its int value. After every native call,
 * a pending native error is taken and thrown, so a failed call never returns its result.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  
  public class ICaptureParameterImageResolutionProxy : IImageCaptureParameterProxy {
    private HandleRef swigCPtr;
    
    /// <summary>
    /// The base gets the converted pointer and the shared ownership flag, and swigCPtr holds the
    /// pointer used by this class's calls.
    /// </summary>
    public ICaptureParameterImageResolutionProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterImageResolutionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    public static HandleRef getCPtr(ICaptureParameterImageResolutionProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    ~ICaptureParameterImageResolutionProxy() {
      Dispose();
    }
    
    /// <summary>
    /// The delete only happens when this proxy owns the object; a borrowing proxy just drops its
    /// handle before base.Dispose runs.
    /// </summary>
    public override void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICaptureParameterImageResolutionProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }
    
    /// <summary>
    /// For example, two proxies built from the same address 0x1000 are equal even though they are
    /// separate C# objects.
    /// </summary>
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICaptureParameterImageResolutionProxy) {
        IntPtr otherCPtr = ((ICaptureParameterImageResolutionProxy)obj).swigCPtr.Handle;
        equal = (this.swigCPtr.Handle.ToInt64() == otherCPtr.ToInt64());
      }
      
      return equal;
    }

    public override int GetHashCode() {
      return (int) this.swigCPtr.Handle.ToInt64();
    }
    

    public virtual ResolutionVector listSupportedResolutions() {
      // The returned vector owns its native list.
      ResolutionVector ret = new ResolutionVector(VisionNative.CSharp_ICaptureParameterImageResolutionProxy_listSupportedResolutions(swigCPtr), true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual bool isSupported(ResolutionProxy imageResolution) {
      // The resolution is passed as its int value.
      bool ret = VisionNative.CSharp_ICaptureParameterImageResolutionProxy_isSupported(swigCPtr, (int)imageResolution);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual ResolutionProxy getResolution() {
      // The int result is cast back to ResolutionProxy without checking that it names a defined
      // member.
      ResolutionProxy ret = (ResolutionProxy)VisionNative.CSharp_ICaptureParameterImageResolutionProxy_getResolution(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual void setResolution(ResolutionProxy resolution) {
      // If the native side records an error for this value, it is thrown on the next line.
      VisionNative.CSharp_ICaptureParameterImageResolutionProxy_setResolution(swigCPtr, (int)resolution);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

  }

}
