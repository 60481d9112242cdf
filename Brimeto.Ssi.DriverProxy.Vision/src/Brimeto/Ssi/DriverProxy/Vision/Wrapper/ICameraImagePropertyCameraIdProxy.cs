/*
 * Exposes a camera-id imaging property as a managed wrapper over a native object, adding only
 * getID to the base imaging-property wrapper. Construction, disposal, equality and hashing follow
 * the same handle rules as the video feature proxy: the base keeps the upcast pointer and this
 * class keeps the original. Dispose deletes the native object only when the wrapper owns it, and
 * clears that flag before the base class disposes.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;


  public class ICameraImagePropertyCameraIdProxy : IImagingPropertyProxy {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;

    public ICameraImagePropertyCameraIdProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICameraImagePropertyCameraIdProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICameraImagePropertyCameraIdProxy obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    ~ICameraImagePropertyCameraIdProxy() {
      Dispose();
    }

    public override void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != global::System.IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICameraImagePropertyCameraIdProxy(swigCPtr);
          }
          swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
        }
        global::System.GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICameraImagePropertyCameraIdProxy)
        equal = (((ICameraImagePropertyCameraIdProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      return equal;
    }
    
    public override int GetHashCode() {
      return (int)this.swigCPtr.Handle.ToInt64();
    }

    /// <summary>
    /// The integer comes straight from native code. If a native error is pending, it is thrown
    /// instead of returning the value.
    /// </summary>
    public virtual int getID() {
      int ret = VisionNative.CSharp_ICameraImagePropertyCameraIdProxy_getID(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

  }

}
