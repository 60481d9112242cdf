/*
 * Wraps a native video capture parameter that caps the frame rate. Callers can list the supported
 * rates, test a single rate, and read or set the current maximum. Rates cross the native boundary
 * as the int values of FrameRateProxy. After each call, any error recorded on the native side is
 * rethrown as a managed exception.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  
  public class ICaptureParameterFrameRateMaximumProxy : IVideoCaptureParameterProxy {
    private HandleRef swigCPtr;
    
    /// <summary>
    /// The converted pointer goes to the base with the shared ownership flag, and swigCPtr keeps
    /// the pointer typed for this class's calls.
    /// </summary>
    public ICaptureParameterFrameRateMaximumProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterFrameRateMaximumProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    public static HandleRef getCPtr(ICaptureParameterFrameRateMaximumProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    ~ICaptureParameterFrameRateMaximumProxy() {
      Dispose();
    }
    
    /// <summary>
    /// May run more than once. The zero-handle check and the cleared flag mean only the first call
    /// on an owning proxy deletes the native object, and base.Dispose runs every time.
    /// </summary>
    public override void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICaptureParameterFrameRateMaximumProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }
    
    public override bool Equals(object obj) {
      bool equal = false;
      // Only another proxy of this class can be equal; null or any other type yields false.
      if (obj is ICaptureParameterFrameRateMaximumProxy) {
        IntPtr otherCPtr = ((ICaptureParameterFrameRateMaximumProxy)obj).swigCPtr.Handle;
        equal = (this.swigCPtr.Handle.ToInt64() == otherCPtr.ToInt64());
      }
      
      return equal;
    }

    public override int GetHashCode() {
      // The cast drops the high bits of a 64-bit address, so distinct objects can share a hash,
      // but Equals still tells them apart.
      return (int) this.swigCPtr.Handle.ToInt64();
    }
    

    public virtual FrameRateVector listSupportedFrameRates() {
      // The caller receives an owning vector and frees the native list by disposing it.
      FrameRateVector ret = new FrameRateVector(VisionNative.CSharp_ICaptureParameterFrameRateMaximumProxy_listSupportedFrameRates(swigCPtr), true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual bool isSupported(FrameRateProxy frameRate) {
      // The enum is passed as its int value, and the answer comes from the native side.
      bool ret = VisionNative.CSharp_ICaptureParameterFrameRateMaximumProxy_isSupported(swigCPtr, (int)frameRate);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual FrameRateProxy getFrameRateMaximum() {
      // The returned int is cast back to FrameRateProxy without a range check, so a value outside
      // the enum's named members passes through unchanged.
      FrameRateProxy ret = (FrameRateProxy)VisionNative.CSharp_ICaptureParameterFrameRateMaximumProxy_getFrameRateMaximum(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual void setFrameRateMaximum(FrameRateProxy frameRate) {
      VisionNative.CSharp_ICaptureParameterFrameRateMaximumProxy_setFrameRateMaximum(swigCPtr, (int)frameRate);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

  }

}
