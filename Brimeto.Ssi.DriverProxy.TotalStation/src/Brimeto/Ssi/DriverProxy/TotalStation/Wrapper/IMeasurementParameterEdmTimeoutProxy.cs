/*
 * Exposes a native measurement parameter holding an EDM timeout as an int, with a setter, a
 * getter, and the minimum and maximum limits read from the native object. It follows the
 * IMeasurementParameterProxy subtype pattern: its own pointer for native calls, an upcast pointer
 * for the base, and a check after every native call that rethrows a pending exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IMeasurementParameterEdmTimeoutProxy : IMeasurementParameterProxy {
  private HandleRef swigCPtr;

  internal IMeasurementParameterEdmTimeoutProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IMeasurementParameterEdmTimeoutProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IMeasurementParameterEdmTimeoutProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMeasurementParameterEdmTimeoutProxy() {
    Dispose();
  }

  /// <summary>
  /// The ownership flag is cleared before the native delete so a repeated Dispose skips it;
  /// GC.SuppressFinalize stops the finalizer from calling Dispose again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IMeasurementParameterEdmTimeoutProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IMeasurementParameterEdmTimeoutProxy)
      equal = (((IMeasurementParameterEdmTimeoutProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
    return equal;
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The int goes to native code unchanged, with no check against the limits returned by the
  /// getters below.
  /// </summary>
  public virtual void setEdmTimeout(int edmTimeout) {
    NativeBindings.IMeasurementParameterEdmTimeoutProxy_setEdmTimeout(swigCPtr, edmTimeout);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual int getEdmTimeout() {
    int ret = NativeBindings.IMeasurementParameterEdmTimeoutProxy_getEdmTimeout(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual int getEdmTimeoutMinLimit() {
    int ret = NativeBindings.IMeasurementParameterEdmTimeoutProxy_getEdmTimeoutMinLimit(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// As with the other getters, a pending native exception takes precedence over the returned
  /// value.
  /// </summary>
  public virtual int getEdmTimeoutMaxLimit() {
    int ret = NativeBindings.IMeasurementParameterEdmTimeoutProxy_getEdmTimeoutMaxLimit(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
