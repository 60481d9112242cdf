/*
 * Wraps a native turn-to feature that carries a speed, with get and set for the current speed and
 * a read of the maximum. It derives from ITurnToFeatureProxy and keeps its own native handle
 * beside the base's upcast one. It shares the base's ownership flag, and the first delete clears
 * that flag so that a later Dispose does not delete again.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

public class ITurnToFeatureSpeedProxy : ITurnToFeatureProxy {
  internal ITurnToFeatureSpeedProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITurnToFeatureSpeedProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITurnToFeatureSpeedProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurnToFeatureSpeedProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurnToFeatureSpeedProxy_Interface(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // This runs last and inside the same lock, so the base sees swigCMemOwn already false and
      // only clears its own handle.
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    if (object.ReferenceEquals(this, obj)) 
        return true;
    // Equality compares the derived handle, so two proxies over the same native address are equal.
    // Two disposed proxies are also equal, because both handles are zero.
    return obj is ITurnToFeatureSpeedProxy && ((ITurnToFeatureSpeedProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int) swigCPtr.Handle.ToInt64();
  }

  public virtual double getSpeed() {
    double ret = NativeBindings.ITurnToFeatureSpeedProxy_getSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setSpeed(double speed) {
    // The value goes to the native setter unchanged, and this method does not compare it with
    // getMaximumSpeed.
    NativeBindings.ITurnToFeatureSpeedProxy_setSpeed(swigCPtr, speed);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getMaximumSpeed() {
    double ret = NativeBindings.ITurnToFeatureSpeedProxy_getMaximumSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private HandleRef swigCPtr;
}
}
