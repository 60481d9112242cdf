/*
 * Wraps a native turn-to parameter that targets a pair of spherical angles, as a subclass of
 * ITurnToParameterProxy. It overrides the parameter-type query with its own native entry. It reads
 * the angles into a newly owned SphericalAnglesProxy and writes them back from one. When it owns
 * its native object, it frees that object first and then chains disposal to the base.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

public class ITurnToParameterAngleProxy : ITurnToParameterProxy {
  internal ITurnToParameterAngleProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITurnToParameterAngleProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITurnToParameterAngleProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurnToParameterAngleProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurnToParameterAngleProxy_Interface(swigCPtr);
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
    return obj is ITurnToParameterAngleProxy && ((ITurnToParameterAngleProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int) swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Because this overrides the base query, a call through an ITurnToParameterProxy reference
  /// reaches this native entry. The int result is cast to the enum without any range check.
  /// </summary>
  public override TurnToParameterTypeProxy getTurnToParameterType() {
    int ret = NativeBindings.ITurnToParameterAngleProxy_getTurnToParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (TurnToParameterTypeProxy)ret;
  }

  public virtual SphericalAnglesProxy getAngles() {
    // The result is built with ownership true, so the returned SphericalAnglesProxy deletes its
    // native object on Dispose or finalization, and callers should dispose it when done.
    SphericalAnglesProxy ret = new SphericalAnglesProxy(NativeBindings.ITurnToParameterAngleProxy_getAngles(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setAngles(SphericalAnglesProxy angles) {
    NativeBindings.ITurnToParameterAngleProxy_setAngles(swigCPtr, SphericalAnglesProxy.getCPtr(angles));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  private HandleRef swigCPtr;
}
}
