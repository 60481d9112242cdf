/*
 * Exposes a native measurement parameter that holds a distance standard deviation, letting callers
 * set it and read it back along with its lower and upper limits. Each method passes swigCPtr to
 * its native counterpart and rethrows any exception that call left pending. Disposal releases this
 * type's native object and then defers to the IMeasurementParameterProxy base.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IMeasurementParameterDistancePrecisionProxy : IMeasurementParameterProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// Two pointers are kept: the base receives the upcast one, and this class keeps the original,
  /// which every method here passes to native code.
  /// </summary>
  internal IMeasurementParameterDistancePrecisionProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IMeasurementParameterDistancePrecisionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IMeasurementParameterDistancePrecisionProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMeasurementParameterDistancePrecisionProxy() {
    Dispose();
  }

  /// <summary>
  /// Zeroes swigCPtr even when it is not owned, so later calls pass a zero pointer; base.Dispose
  /// runs inside the same lock.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IMeasurementParameterDistancePrecisionProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IMeasurementParameterDistancePrecisionProxy)
      equal = (((IMeasurementParameterDistancePrecisionProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
    return equal;
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// No range check is done here; the value goes straight to native code, and any failure it
  /// reports shows up only as the pending exception rethrown on the next line.
  /// </summary>
  public virtual void setStandardDeviation(double standardDeviation) {
    NativeBindings.IMeasurementParameterDistancePrecisionProxy_setStandardDeviation(swigCPtr, standardDeviation);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getStandardDeviation() {
    double ret = NativeBindings.IMeasurementParameterDistancePrecisionProxy_getStandardDeviation(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The limits are fetched from native code on each call, not cached, so callers can read them
  /// before choosing a value to set.
  /// </summary>
  public virtual double getStandardDeviationMinLimit() {
    double ret = NativeBindings.IMeasurementParameterDistancePrecisionProxy_getStandardDeviationMinLimit(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getStandardDeviationMaxLimit() {
    double ret = NativeBindings.IMeasurementParameterDistancePrecisionProxy_getStandardDeviationMaxLimit(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
