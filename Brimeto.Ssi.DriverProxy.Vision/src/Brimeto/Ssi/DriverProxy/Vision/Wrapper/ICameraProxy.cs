/*
 * Root wrapper for a native camera: it reports camera information, answers which imaging
 * properties and features exist, and hands out wrappers for them. hasProperty and hasFeature
 * answer without building a wrapper, while the getters return null whenever native code gives back
 * a zero pointer. This class declares the ownership flag used by Dispose, and its Dispose has no
 * base class to call.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;

  public class ICameraProxy : global::System.IDisposable {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    /// <summary>
    /// Protected so a derived class can read and clear it. When true, Dispose deletes the native
    /// camera.
    /// </summary>
    protected bool swigCMemOwn;

    public ICameraProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICameraProxy obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    ~ICameraProxy() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != global::System.IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICameraProxy(swigCPtr);
          }
          swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
        }
        global::System.GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICameraProxy)
        equal = (((ICameraProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      return equal;
    }
    
    public override int GetHashCode() {
      return (int)this.swigCPtr.Handle.ToInt64();
    }

    public virtual CameraInformationProxy getCameraInfo() {
      CameraInformationProxy ret = (CameraInformationProxy)VisionNative.CSharp_ICameraProxy_getCameraInfo(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    /// <summary>
    /// The enum is sent to native code as its int value.
    /// </summary>
    public virtual bool hasProperty(ImagingPropertyTypeProxy type) {
      bool ret = VisionNative.CSharp_ICameraProxy_hasProperty(swigCPtr, (int)type);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual IImagingPropertyProxy getProperty(ImagingPropertyTypeProxy type) {
      global::System.IntPtr cPtr = VisionNative.CSharp_ICameraProxy_getProperty(swigCPtr, (int)type);
      // The result is always a plain IImagingPropertyProxy built with cMemoryOwn false, so
      // disposing it leaves the native property alone. A C# cast to a derived proxy such as
      // ICameraImagePropertyOrientationProxy throws InvalidCastException, because no derived
      // object is created here.
      IImagingPropertyProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagingPropertyProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual bool hasFeature(CameraFeatureTypeProxy type) {
      bool ret = VisionNative.CSharp_ICameraProxy_hasFeature(swigCPtr, (int)type);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual ICameraFeatureProxy getFeature(CameraFeatureTypeProxy type) {
      global::System.IntPtr cPtr = VisionNative.CSharp_ICameraProxy_getFeature(swigCPtr, (int)type);
      // Same pattern for features: the result is a non-owning ICameraFeatureProxy, never an
      // ICameraFeatureVideoProxy instance, so casting it to the video type fails.
      ICameraFeatureProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICameraFeatureProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

  }

}
