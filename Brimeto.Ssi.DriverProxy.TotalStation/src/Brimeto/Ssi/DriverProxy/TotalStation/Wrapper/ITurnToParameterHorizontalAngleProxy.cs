/*
 * Wraps a native turn-to parameter holding a single horizontal angle, with a get and set pair and
 * its own override of the parameter-type query. The base keeps the upcast pointer and this class
 * keeps the original. Dispose deletes through this class's entry first and then lets the base
 * clear its handle.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

public class ITurnToParameterHorizontalAngleProxy : ITurnToParameterProxy {
  /// <summary>
  /// Passing cMemoryOwn to the base stores it in the shared swigCMemOwn field, which this class's
  /// Dispose reads and clears.
  /// </summary>
  internal ITurnToParameterHorizontalAngleProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITurnToParameterHorizontalAngleProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITurnToParameterHorizontalAngleProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurnToParameterHorizontalAngleProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurnToParameterHorizontalAngleProxy_Interface(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    if (object.ReferenceEquals(this, obj)) 
        return true;
    return obj is ITurnToParameterHorizontalAngleProxy && ((ITurnToParameterHorizontalAngleProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    // Casting to int keeps only the low 32 bits of a 64-bit address, so distinct objects can share
    // a hash while Equals still tells them apart.
    return (int) swigCPtr.Handle.ToInt64();
  }

  public override TurnToParameterTypeProxy getTurnToParameterType() {
    int ret = NativeBindings.ITurnToParameterHorizontalAngleProxy_getTurnToParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (TurnToParameterTypeProxy)ret;
  }

  public virtual double getHorizontalAngle() {
    double ret = NativeBindings.ITurnToParameterHorizontalAngleProxy_getHorizontalAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setHorizontalAngle(double horizontalAngle) {
    // The double is passed to the native setter as given, with no conversion or range check here.
    NativeBindings.ITurnToParameterHorizontalAngleProxy_setHorizontalAngle(swigCPtr, horizontalAngle);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  private HandleRef swigCPtr;
}
}
