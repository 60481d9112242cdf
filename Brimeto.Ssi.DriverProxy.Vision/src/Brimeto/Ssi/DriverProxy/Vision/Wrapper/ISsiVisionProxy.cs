using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  /// <summary>
  /// The wrapper interface of the main vision interface
  /// </summary>
  /// <remarks>
  /// The vision interface gives access to the vision provided cameras and other functions.
  /// </remarks>
  public class ISsiVisionProxy : ISsiInterfaceProxy {
    private HandleRef swigCPtr;

    public ISsiVisionProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ISsiVisionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    public static HandleRef getCPtr(ISsiVisionProxy obj) {
      return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) :
      obj.swigCPtr;
    }

    ~ISsiVisionProxy() {
      Dispose();
    }

    public override void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != global::System.IntPtr.Zero && swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ISsiVisionProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
        global::System.GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

    public override bool Equals(object obj) {
      if (this == obj)
        return true;
      var p = obj as ISsiVisionProxy;
      if (p == null)
        return false;
      return ((global::System.IntPtr)((ISsiVisionProxy)obj).swigCPtr.Handle).ToInt64 () == ((global::System.IntPtr)this.swigCPtr.Handle).ToInt64 ();
    }

    public override int GetHashCode() {
      return (int) ((global::System.IntPtr)swigCPtr.Handle).ToInt64();
    }

    /// <summary>
    /// Method to retrieve the available cameras.
    /// </summary>
    /// <returns>Returns the list of available cameras.</returns>
    public virtual CameraInformationVector listAvailableCameras() {
      // The returned vector is owned by the wrapper, so disposing it frees the native list.
      CameraInformationVector ret = new CameraInformationVector(VisionNative.CSharp_ISsiVisionProxy_listAvailableCameras(swigCPtr), true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    /// <summary>
    /// Method to validate the availability of a given camera ID.
    /// </summary>
    /// <param name="cameraInformation">Id / Serial of camera</param>
    /// <returns>True if camera is available.</returns>
    /// <remarks>
    /// This method shall be used carefully as the API user might rely on
    /// the fact that a camera is available after this call returned true.
    /// </remarks>
    public virtual bool hasCamera(CameraInformationProxy cameraInformation) {
      // The enum is passed as its int value; native code must use the same numbering.
      bool ret = VisionNative.CSharp_ISsiVisionProxy_hasCamera(swigCPtr, (int)cameraInformation);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    /// <summary>
    /// Method to retrieve the interface of a specific camera.
    /// </summary>
    /// <param name="cameraId">Id / Serial of camera</param>
    /// <returns>Pointer to the camera interface.</returns>
    public virtual ICameraProxy getCamera(CameraInformationProxy cameraId) {
      global::System.IntPtr cPtr = VisionNative.CSharp_ISsiVisionProxy_getCamera(swigCPtr, (int)cameraId);
      // Not owned; the camera stays with the vision object, so the wrapper must not outlive it.
      ICameraProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICameraProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    /// <summary>
    /// Method to create a frame decoder for a specified raw source type.
    /// </summary>
    /// <param name="type">Format of the raw source</param>
    /// <returns>Pointer to frame decoder instance.</returns>
    public virtual IFrameDecoderProxy CreateFrameDecoder(FrameDecoderTypeProxy type) {
      global::System.IntPtr cPtr = VisionNative.CSharp_ISsiVisionProxy_CreateFrameDecoder(swigCPtr, (int)type);
      // Owned, unlike getCamera: disposing the decoder wrapper deletes the native decoder.
      IFrameDecoderProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IFrameDecoderProxy(cPtr, true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      // The pending-exception check comes after the wrapper is built, so an owned decoder created
      // before a native error is left to the finalizer.
      return ret;
    }

    /// <summary>
    /// Returns the SSI interface
    /// </summary>
    /// <param name="iObj">The generic interface provided by <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy" />.</param>
    /// <returns>The specific interface.</returns>
    public static ISsiVisionProxy getSsiVision(ISsiInterfaceProxy iObj) {
      // A null iObj becomes a zero pointer; a zero result is returned as null.
      global::System.IntPtr cPtr = VisionNative.CSharp_ISsiVisionProxy_getSsiVision(ISsiInterfaceProxy.getCPtr(iObj));
      // Not owned, so disposing it does not delete the object behind iObj.
      ISsiVisionProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiVisionProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
  }
}
