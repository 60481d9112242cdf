/*
 * Wraps a native optical zoom parameter and exposes the number of zoom steps, the current step,
 * and the magnification for a given step. It has no base class: it implements IDisposable directly
 * and holds the swigCMemOwn ownership flag itself. Step values are plain ints passed through
 * unchanged, and native errors are rethrown after each call.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  
  public class ICaptureParameterOpticalZoomProxy : IDisposable {
    private HandleRef swigCPtr;
    /// <summary>
    /// True when this wrapper must delete the native object on Dispose. It is protected so derived
    /// proxies use the same flag.
    /// </summary>
    protected bool swigCMemOwn;
    
    /// <summary>
    /// No pointer conversion happens here, so the pointer is stored as given.
    /// </summary>
    public ICaptureParameterOpticalZoomProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    public static HandleRef getCPtr(ICaptureParameterOpticalZoomProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    ~ICaptureParameterOpticalZoomProxy() {
      Dispose();
    }
    
    /// <summary>
    /// Virtual so a derived proxy can override it. Here no base Dispose is chained.
    /// </summary>
    public virtual void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICaptureParameterOpticalZoomProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }
    
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICaptureParameterOpticalZoomProxy) {
        IntPtr otherCPtr = ((ICaptureParameterOpticalZoomProxy)obj).swigCPtr.Handle;
        // Proxies that wrap the same native address are equal, whichever C# instance holds them.
        equal = (this.swigCPtr.Handle.ToInt64() == otherCPtr.ToInt64());
      }
      
      return equal;
    }

    public override int GetHashCode() {
      return (int) this.swigCPtr.Handle.ToInt64();
    }
    

    public virtual int getNumberOfSteps() {
      int ret = VisionNative.CSharp_ICaptureParameterOpticalZoomProxy_getNumberOfSteps(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual int getZoomStep() {
      int ret = VisionNative.CSharp_ICaptureParameterOpticalZoomProxy_getZoomStep(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual void setZoomStep(int step) {
      // The step is passed without a managed range check, and any native error it causes is thrown
      // on the next line.
      VisionNative.CSharp_ICaptureParameterOpticalZoomProxy_setZoomStep(swigCPtr, step);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }
    
    public virtual double getMagnification(int zoomStep) {
      // Returns the magnification for the step passed in, which need not be the current one from
      // getZoomStep.
      double ret = VisionNative.CSharp_ICaptureParameterOpticalZoomProxy_getMagnification(swigCPtr, zoomStep);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

  }

}
