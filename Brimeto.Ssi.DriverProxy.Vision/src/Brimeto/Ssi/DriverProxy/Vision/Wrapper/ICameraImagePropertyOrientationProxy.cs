/*
 * Exposes an orientation imaging property as a managed wrapper over a native object, adding only
 * getOrientation to the base imaging-property wrapper. The base class holds the upcast pointer
 * while this class holds the original. Dispose deletes the native object only when owned, zeroes
 * the handle so repeated calls are harmless, and then lets the base class dispose with the
 * ownership flag already cleared.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;


  public class ICameraImagePropertyOrientationProxy : IImagingPropertyProxy {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;

    public ICameraImagePropertyOrientationProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICameraImagePropertyOrientationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICameraImagePropertyOrientationProxy obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    ~ICameraImagePropertyOrientationProxy() {
      Dispose();
    }

    public override void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != global::System.IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICameraImagePropertyOrientationProxy(swigCPtr);
          }
          swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
        }
        global::System.GC.SuppressFinalize(this);
        base.Dispose();
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICameraImagePropertyOrientationProxy)
        equal = (((ICameraImagePropertyOrientationProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      return equal;
    }
    
    public override int GetHashCode() {
      return (int)this.swigCPtr.Handle.ToInt64();
    }

    /// <summary>
    /// The string comes from marshalling the native return value. Nothing here checks or converts
    /// its content, and a pending native error is thrown before it would be returned.
    /// </summary>
    public virtual string getOrientation() {
      string ret = VisionNative.CSharp_ICameraImagePropertyOrientationProxy_getOrientation(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

  }

}
