/*
 * Wraps a native collimation-error object as a managed proxy that reads its horizontal and
 * vertical angles through NativeBindings. The proxy keeps its own native pointer, while the base
 * class receives the same object upcast to the instrument-error type, so each layer holds the
 * pointer it expects. Every native call is followed by a check that rethrows any exception the
 * binding has left pending.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ICollimationErrorProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// This runs after base construction, so the base already holds the upcast pointer when this one
  /// is stored.
  /// </summary>
  internal ICollimationErrorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGICollimationErrorProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);

  }

  internal static HandleRef GetCollimationHandle(ICollimationErrorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

 ~ICollimationErrorProxy() {
    Dispose();
  }

  /// <summary>
  /// Releases this layer's pointer first and then the base's, all under the instance lock. Deletion
  /// happens only while this proxy owns the memory, and clearing the flag before deleting keeps a
  /// second call from deleting twice.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ICollimationErrorProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ICollimationErrorProxy)
      equal = (((ICollimationErrorProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    // On 64-bit the handle keeps only its low 32 bits, so a handle of 0x100000010 hashes to 16.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getHorizontalAngle() {
    double ret = NativeBindings.ICollimationErrorProxy_getHorizontalAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getVerticalAngle() {
    double ret = NativeBindings.ICollimationErrorProxy_getVerticalAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ICollimationErrorProxy getICollimationError(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy iObj) {
    IntPtr cPtr = NativeBindings.getICollimationError(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(iObj));
    // A zero pointer yields null. A found object is wrapped without ownership, so disposing the
    // wrapper never deletes the native object.
    ICollimationErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ICollimationErrorProxy(cPtr, false) ;
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
