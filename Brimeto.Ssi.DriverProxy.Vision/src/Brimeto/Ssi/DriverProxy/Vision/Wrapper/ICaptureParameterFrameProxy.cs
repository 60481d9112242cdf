/*
 * Wraps a native frame capture parameter so managed code can list frame types, create a frame of a
 * given type, and read, set or fetch the default frame. Each method passes the native pointer held
 * in swigCPtr to a VisionNative call, then rethrows any error the native side recorded before it
 * returns. Frames from createFrame are owned by the proxy the caller receives, while frames from
 * getFrame and getDefaultFrame are only borrowed.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  
  public class ICaptureParameterFrameProxy : IPanoramicCaptureParameterProxy {
    private HandleRef swigCPtr;
    
    /// <summary>
    /// The base class gets the pointer converted to its own native type, with the same ownership
    /// flag, while this class keeps the unconverted pointer for its own native calls.
    /// </summary>
    public ICaptureParameterFrameProxy(IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterFrameProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    /// <summary>
    /// A null proxy maps to a zero pointer, so callers can pass null through to a native call.
    /// </summary>
    public static HandleRef getCPtr(ICaptureParameterFrameProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    ~ICaptureParameterFrameProxy() {
      Dispose();
    }
    
    public override void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != IntPtr.Zero) {
          // The ownership flag is cleared before the native delete, so a second Dispose, for
          // example from the finalizer, skips the delete.
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICaptureParameterFrameProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
        base.Dispose();
      }
    }
    
    /// <summary>
    /// Equality is by native address, so two proxy instances that wrap the same native object are
    /// equal. Once both are disposed their handles are zero, so they also compare equal.
    /// </summary>
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICaptureParameterFrameProxy) {
        IntPtr otherCPtr = ((ICaptureParameterFrameProxy)obj).swigCPtr.Handle;
        equal = (this.swigCPtr.Handle.ToInt64() == otherCPtr.ToInt64());
      }
      
      return equal;
    }

    /// <summary>
    /// Equal addresses give equal hashes, which keeps this consistent with Equals even though the
    /// cast drops the high bits.
    /// </summary>
    public override int GetHashCode() {
      return (int) this.swigCPtr.Handle.ToInt64();
    }
    

    public virtual FrameTypeVector listAllFrameTypes() {
      // The vector is marked as owner, so disposing it frees the native list.
      FrameTypeVector ret = new FrameTypeVector(VisionNative.CSharp_ICaptureParameterFrameProxy_listAllFrameTypes(swigCPtr), true);
      // Native errors are not thrown across the boundary; they are stored and rethrown here after
      // the call returns.
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy createFrame(Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy frameType) {
      IntPtr cPtr = VisionNative.CSharp_ICaptureParameterFrameProxy_createFrame(swigCPtr, (int)frameType);
      // A zero pointer becomes null. Otherwise the new proxy owns the frame and frees it when
      // disposed.
      Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy(cPtr, true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy getFrame() {
      IntPtr cPtr = VisionNative.CSharp_ICaptureParameterFrameProxy_getFrame(swigCPtr);
      // Passing false makes this proxy only borrow the frame, so disposing it leaves the native
      // object alive.
      Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
    
    public virtual void setFrame(Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy frame) {
      VisionNative.CSharp_ICaptureParameterFrameProxy_setFrame(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy.getCPtr(frame));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }
    
    public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy getDefaultFrame() {
      IntPtr cPtr = VisionNative.CSharp_ICaptureParameterFrameProxy_getDefaultFrame(swigCPtr);
      Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

  }

}
