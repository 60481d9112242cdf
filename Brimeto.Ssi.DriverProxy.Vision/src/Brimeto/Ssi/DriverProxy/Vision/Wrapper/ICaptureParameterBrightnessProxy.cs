/*
 * Wraps a native brightness capture parameter that reports a range and a current value that can be
 * read and set. The class stands alone as an IDisposable root with its own handle and ownership
 * flag. Each getter and the setter pass the handle to VisionNative and rethrow any pending native
 * error. Reading getMinBrightness and getMaxBrightness first lets a caller keep setBrightness
 * inside the reported range.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;

  public class ICaptureParameterBrightnessProxy : global::System.IDisposable {
    private global::System.Runtime.InteropServices.HandleRef swigCPtr;
    /// <summary>
    /// True means Dispose deletes the native parameter. It is cleared before the delete, so a later
    /// Dispose or the finalizer cannot delete twice.
    /// </summary>
    protected bool swigCMemOwn;

    public ICaptureParameterBrightnessProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
    }

    public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICaptureParameterBrightnessProxy obj) {
      return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
    }

    ~ICaptureParameterBrightnessProxy() {
      Dispose();
    }

    /// <summary>
    /// Locks, deletes only when owned, then zeroes the handle, so any further native call through
    /// this wrapper passes a null pointer.
    /// </summary>
    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != global::System.IntPtr.Zero) {
          if(swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ICaptureParameterBrightnessProxy(swigCPtr);
          }
          swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
        }
        global::System.GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ICaptureParameterBrightnessProxy)
        equal = (((ICaptureParameterBrightnessProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      return equal;
    }
    
    /// <summary>
    /// Truncates the handle to its low 32 bits, so equal wrappers share a hash code but distinct
    /// pointers may collide.
    /// </summary>
    public override int GetHashCode() {
      return (int)this.swigCPtr.Handle.ToInt64();
    }

    public virtual int getMinBrightness() {
      int ret = VisionNative.CSharp_ICaptureParameterBrightnessProxy_getMinBrightness(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual int getMaxBrightness() {
      int ret = VisionNative.CSharp_ICaptureParameterBrightnessProxy_getMaxBrightness(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual int getBrightness() {
      int ret = VisionNative.CSharp_ICaptureParameterBrightnessProxy_getBrightness(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    /// <summary>
    /// The value is passed unchanged. This code does not clamp it to the getMinBrightness to
    /// getMaxBrightness range, so any rejection has to come from native code as a pending exception
    /// thrown here.
    /// </summary>
    public virtual void setBrightness(int brightness) {
      VisionNative.CSharp_ICaptureParameterBrightnessProxy_setBrightness(swigCPtr, brightness);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

  }

}
