/*
 * Wraps a native sharpness capture parameter, exposing its maximum value and reading and writing
 * its modifier through VisionNative. Ownership, disposal and handle-based equality follow the same
 * rules as the generic parameter proxy. Instances returned by
 * ICaptureParameterProxy.getCaptureParameterSharpness are non-owning, so disposing them leaves the
 * native object alive.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ICaptureParameterSharpnessProxy : IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Public here, unlike the generic proxy's constructor, so code outside the assembly can wrap a
  /// pointer and choose its ownership.
  /// </summary>
  public ICaptureParameterSharpnessProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null proxy maps to a zero handle rather than throwing.
  /// </summary>
  public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICaptureParameterSharpnessProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICaptureParameterSharpnessProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object only when this wrapper owns it. The handle is zeroed either way, so
  /// later calls pass a zero pointer.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ICaptureParameterSharpnessProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICaptureParameterSharpnessProxy) {
    if (((ICaptureParameterSharpnessProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle)
      equal = true;
    }
    return equal;
  }

  /// <summary>
  /// Low 32 bits of the handle, consistent with Equals comparing handles.
  /// </summary>
  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual int getMaxSharpnessValue() {
    int ret = VisionNative.CSharp_ICaptureParameterSharpnessProxy_getMaxSharpnessValue(swigCPtr);
    // Checked right after the native call, so a native failure is thrown to the caller of this
    // method.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public virtual int getSharpnessModifier() {
    int ret = VisionNative.CSharp_ICaptureParameterSharpnessProxy_getSharpnessModifier(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// No range check against getMaxSharpnessValue happens here; the value goes to native code
  /// unchanged.
  /// </summary>
  public virtual void setSharpnessModifier(int sharpnessModifier) {
    VisionNative.CSharp_ICaptureParameterSharpnessProxy_setSharpnessModifier(swigCPtr, sharpnessModifier);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
