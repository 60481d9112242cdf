/*
 * Exposes one native operation, setting a focus distance, through a wrapper obtained with
 * getSsiServoFocus from another interface wrapper. The value goes to the native side unchanged,
 * and any exception the native side records is rethrown after the call.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	public class ISsiServoFocusProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base holds the upcast pointer and this class the original, both for the same native
  /// object.
  /// </summary>
  internal ISsiServoFocusProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiServoFocusProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetServoFocusHandle(ISsiServoFocusProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiServoFocusProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiServoFocusProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiServoFocusProxy) && ((ISsiServoFocusProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void SetFocusDistance(double slopeDistance) {
    // No range check happens here; zero, negative values or NaN go straight to the native side,
    // and a native rejection reaches the caller through the pending-exception check below.
    NativeBindings.ISsiServoFocusProxy_SetFocusDistance(swigCPtr, slopeDistance);
        if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiServoFocusProxy getSsiServoFocus(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiServoFocusProxy_getSsiServoFocus(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // The wrapper does not own the native object, so disposing it does not delete the native
    // object; null means no pointer came back.
    ISsiServoFocusProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiServoFocusProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }
}
}
