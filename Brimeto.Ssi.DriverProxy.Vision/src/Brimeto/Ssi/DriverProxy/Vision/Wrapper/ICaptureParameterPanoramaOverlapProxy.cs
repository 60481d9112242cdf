/*
 * Wraps a native panoramic capture parameter that holds the overlap as one int, which can be read
 * and set. The base class gets the converted pointer and this class keeps its own. Every native
 * call is followed by a check that rethrows a pending native error.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  
  public class ICaptureParameterPanoramaOverlapProxy : IPanoramicCaptureParameterProxy {
    private HandleRef swigCPtr;
    
    /// <summary>
    /// Ownership is decided by the caller through cMemoryOwn and shared with the base class.
    /// </summary>
    public ICaptureParameterPanoramaOverlapProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterPanoramaOverlapProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    public static HandleRef getCPtr(ICaptureParameterPanoramaOverlapProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    ~ICaptureParameterPanoramaOverlapProxy() {
      Dispose();
    }
    
    /// <summary>
    /// Clearing swigCMemOwn before the delete means the base Dispose called afterwards sees
    /// ownership already released.
    /// </summary>
    public override void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICaptureParameterPanoramaOverlapProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }
    
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICaptureParameterPanoramaOverlapProxy) {
        IntPtr otherCPtr = ((ICaptureParameterPanoramaOverlapProxy)obj).swigCPtr.Handle;
        // Both addresses are compared as 64-bit values, so this works the same on 32-bit and
        // 64-bit processes.
        equal = (this.swigCPtr.Handle.ToInt64() == otherCPtr.ToInt64());
      }
      
      return equal;
    }

    public override int GetHashCode() {
      return (int) this.swigCPtr.Handle.ToInt64();
    }
    

    public virtual int getOverlap() {
      // The overlap is returned as the raw int from the native side, with no managed validation or
      // unit conversion.
      int ret = VisionNative.CSharp_ICaptureParameterPanoramaOverlapProxy_getOverlap(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual void setOverlap(int overlap) {
      // Passed through unchanged, and a native rejection surfaces as the exception thrown next.
      VisionNative.CSharp_ICaptureParameterPanoramaOverlapProxy_setOverlap(swigCPtr, overlap);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

  }

}
