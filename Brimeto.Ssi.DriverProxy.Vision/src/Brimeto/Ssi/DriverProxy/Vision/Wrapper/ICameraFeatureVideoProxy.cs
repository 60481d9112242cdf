/*
 * Wraps a native video camera feature so managed code can start, stop and change video capture,
 * register listeners for video streaming updates and streaming-state changes, swap the
 * communicator and fetch image calibration data. Every call passes this object's native handle to
 * a VisionNative entry point and then checks the pending-exception helper. An error raised on the
 * native side therefore surfaces as a managed exception right after the call returns. The handle
 * is state shared by all methods: once Dispose zeroes it, later calls hand a null pointer to
 * native code.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;


  public class ICameraFeatureVideoProxy : ICameraFeatureProxy {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;

    /// <summary>
    /// The base class receives the pointer after the upcast to the base native type, while this
    /// class keeps the original cPtr, so each level works through its own handle. cMemoryOwn
    /// decides whether Dispose deletes the native object.
    /// </summary>
    public ICameraFeatureVideoProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICameraFeatureVideoProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null proxy maps to a zero handle, so passing null to a method that takes this type hands a
    /// null pointer to native code.
    /// </summary>
    public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICameraFeatureVideoProxy obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    ~ICameraFeatureVideoProxy() {
      Dispose();
    }

    /// <summary>
    /// Runs under lock(this), so Dispose and the finalizer cannot both delete at once. The owning
    /// flag is cleared before the delete call and the handle is zeroed afterwards, so a second call
    /// does nothing at this level. The inherited swigCMemOwn is already false when base.Dispose
    /// runs.
    /// </summary>
    public override void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != global::System.IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICameraFeatureVideoProxy(swigCPtr);
          }
          swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
        }
        global::System.GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

    /// <summary>
    /// Equality compares native handles, not managed objects, so two wrappers around the same
    /// pointer are equal. After Dispose the handle is zero, so any two disposed wrappers of this
    /// type also compare equal.
    /// </summary>
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICameraFeatureVideoProxy)
        equal = (((ICameraFeatureVideoProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      return equal;
    }
    
    /// <summary>
    /// Keeps only the low 32 bits of the handle. For example, 0x1_0000_0010 becomes 16, so distinct
    /// pointers can share a hash code, but equal wrappers always do.
    /// </summary>
    public override int GetHashCode() {
      return (int)this.swigCPtr.Handle.ToInt64();
    }

    /// <summary>
    /// Only the listener's handle reaches native code. Nothing here keeps a managed reference to
    /// the listener object.
    /// </summary>
    public virtual void addVideoStreamingUpdateListener(IVideoStreamingUpdateListenerProxy listener) {
      VisionNative.CSharp_ICameraFeatureVideoProxy_addVideoStreamingUpdateListener(swigCPtr, IVideoStreamingUpdateListenerProxy.getCPtr(listener));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public virtual void removeVideoStreamingUpdateListener(IVideoStreamingUpdateListenerProxy listener) {
      VisionNative.CSharp_ICameraFeatureVideoProxy_removeVideoStreamingUpdateListener(swigCPtr, IVideoStreamingUpdateListenerProxy.getCPtr(listener));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public virtual void addStreamingStateChangedListener(Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy listener) {
      VisionNative.CSharp_ICameraFeatureVideoProxy_addStreamingStateChangedListener(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy.getCPtr(listener));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public virtual void removeStreamingStateChangedListener(Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy listener) {
      VisionNative.CSharp_ICameraFeatureVideoProxy_removeStreamingStateChangedListener(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy.getCPtr(listener));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    /// <summary>
    /// The native result becomes the enum through a plain cast, with no range check in this code.
    /// </summary>
    public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.StreamingStateProxy getVideoStreamingState() {
      Brimeto.Ssi.DriverProxy.Common.Wrapper.StreamingStateProxy ret = (Brimeto.Ssi.DriverProxy.Common.Wrapper.StreamingStateProxy)VisionNative.CSharp_ICameraFeatureVideoProxy_getVideoStreamingState(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    /// <summary>
    /// captureParameters is turned into a handle by ICaptureParameterVector.GetHandle, and
    /// changeVideo takes the same vector form.
    /// </summary>
    public virtual void startVideo(ICaptureParameterVector captureParameters) {
      VisionNative.CSharp_ICameraFeatureVideoProxy_startVideo(swigCPtr, ICaptureParameterVector.GetHandle(captureParameters));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public virtual void stopVideo() {
      VisionNative.CSharp_ICameraFeatureVideoProxy_stopVideo(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public virtual void changeVideo(ICaptureParameterVector captureParameters) {
      VisionNative.CSharp_ICameraFeatureVideoProxy_changeVideo(swigCPtr, ICaptureParameterVector.GetHandle(captureParameters));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.ICommunicatorProxy getCommunicator() {
      global::System.IntPtr cPtr = VisionNative.CSharp_ICameraFeatureVideoProxy_getCommunicator(swigCPtr);
      // Wrapped with cMemoryOwn false, so disposing the returned communicator never deletes the
      // native one. A zero pointer gives null. The wrapper is built before the pending-exception
      // check, so on a native error it is dropped unused.
      Brimeto.Ssi.DriverProxy.Common.Wrapper.ICommunicatorProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.ICommunicatorProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual void setCommunicator(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICommunicatorProxy communicator) {
      VisionNative.CSharp_ICameraFeatureVideoProxy_setCommunicator(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.ICommunicatorProxy.getCPtr(communicator));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public virtual ImagePropertyContainerProxy getImageCalibration(double ha, double va) {
      global::System.IntPtr cPtr = VisionNative.CSharp_ICameraFeatureVideoProxy_getImageCalibration(swigCPtr, ha, va);
      // Unlike getCommunicator, the result is wrapped as owning, so disposing or finalizing it
      // deletes the native container. A zero pointer yields null. ha and va are passed to native
      // code unchanged.
      ImagePropertyContainerProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ImagePropertyContainerProxy(cPtr, true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

  }

}
