/*
 * Exposes a native optical collimation error as a subclass of ICollimationErrorProxy. It keeps its
 * own typed handle beside the upcast handle that the base holds. Dispose releases this level first
 * and then the base, and equality and hashing follow the native address.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class IOpticalCollimationErrorProxy : ICollimationErrorProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted to its own type by the native upcast, while swigCPtr
  /// keeps the original pointer for calls made at this level.
  /// </summary>
  internal IOpticalCollimationErrorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IOpticalCollimationErrorProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IOpticalCollimationErrorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IOpticalCollimationErrorProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IOpticalCollimationErrorProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null || obj as IOpticalCollimationErrorProxy == null)
      return false;
    // Two wrappers are equal when they point to the same native object, even if they are separate
    // managed instances. GetHashCode uses the same address, so the two methods agree.
    return ((IOpticalCollimationErrorProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public static IOpticalCollimationErrorProxy getOpticalCollimationError(Common.Wrapper.IInstrumentErrorProxy iObj) {
    IntPtr cPtr = NativeBindings.IOpticalCollimationErrorProxy_getOpticalCollimationError(Common.Wrapper.IInstrumentErrorProxy.getCPtr(iObj));
    // A zero result from the native lookup yields null; a found object is wrapped without
    // ownership.
    IOpticalCollimationErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new IOpticalCollimationErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }
}
}
