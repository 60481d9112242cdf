/*
 * Wraps one native measurement-state-changed event object and reads back the MeasurementStateProxy
 * it carries. The ownership flag decides whether Dispose or the finalizer deletes the native
 * object. Each native call is followed by a check that rethrows any exception the binding layer
 * left pending.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class MeasurementStateChangedEventProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal MeasurementStateChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(MeasurementStateChangedEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MeasurementStateChangedEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete, so a second Dispose, or the finalizer after a
          // manual Dispose, skips the delete.
          swigCMemOwn = false;
          NativeBindings.delete_MeasurementStateChangedEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is MeasurementStateChangedEventProxy) {
      // Equality means the same native address: separate wrappers of one object are equal, and
      // disposed wrappers all match on the zero handle.
      equal = (((MeasurementStateChangedEventProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The enum is passed to the native constructor as its int value, and this wrapper owns the new
  /// object.
  /// </summary>
  public MeasurementStateChangedEventProxy(MeasurementStateProxy measurementstate) : this(NativeBindings.new_MeasurementStateChangedEventProxy((int)measurementstate), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public MeasurementStateProxy getMeasurementState() {
    int ret = NativeBindings.MeasurementStateChangedEventProxy_getMeasurementState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // Casting an int to an enum does no check, so a value the enum does not define is returned as
    // is.
    return (MeasurementStateProxy)ret;
  }

}

}
