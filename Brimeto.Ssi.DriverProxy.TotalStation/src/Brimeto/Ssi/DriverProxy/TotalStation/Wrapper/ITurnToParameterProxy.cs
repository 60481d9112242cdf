/*
 * Base proxy for native turn-to parameters: it holds a native handle and an ownership flag,
 * deletes the native object on Dispose only when it owns it, and reports the parameter's type. The
 * static getters ask the native side for a horizontal-angle, vertical-angle or spherical-angle
 * pointer from a base proxy, and a zero result becomes null rather than a proxy. Subclasses
 * override getTurnToParameterType and chain their Dispose to this one.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

public class ITurnToParameterProxy : IDisposable {
  internal ITurnToParameterProxy(IntPtr cPtr, bool cMemoryOwn) {
    // swigCMemOwn is protected so that subclass Dispose methods can clear it before calling back
    // here, which stops a second delete in this method.
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITurnToParameterProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurnToParameterProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurnToParameterProxy_Interface(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Suppressing finalization after an explicit Dispose keeps the finalizer from calling
      // Dispose again.
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    if (object.ReferenceEquals(this, obj)) 
        return true;
    return obj is ITurnToParameterProxy && ((ITurnToParameterProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int) swigCPtr.Handle.ToInt64();
  }

  public virtual TurnToParameterTypeProxy getTurnToParameterType() {
    int ret = NativeBindings.ITurnToParameterProxy_getTurnToParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (TurnToParameterTypeProxy)ret;
  }

  public static ITurnToParameterHorizontalAngleProxy getTurnToParameterHorizontalAngle(ITurnToParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ITurnToParameterProxy_getTurnToParameterHorizontalAngle(ITurnToParameterProxy.GetCPtr(iObj));
    // The proxy is built with ownership false, so disposing it clears its handles without deleting
    // the native object.
    ITurnToParameterHorizontalAngleProxy ret = (cPtr == IntPtr.Zero) ? null : new ITurnToParameterHorizontalAngleProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITurnToParameterVerticalAngleProxy getTurnToParameterVerticalAngle(ITurnToParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ITurnToParameterProxy_getTurnToParameterVerticalAngle(ITurnToParameterProxy.GetCPtr(iObj));
    ITurnToParameterVerticalAngleProxy ret = (cPtr == IntPtr.Zero) ? null : new ITurnToParameterVerticalAngleProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITurnToParameterAngleProxy getTurnToParameterAngle(ITurnToParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ITurnToParameterProxy_getTurnToParameterAngle(ITurnToParameterProxy.GetCPtr(iObj));
    ITurnToParameterAngleProxy ret = (cPtr == IntPtr.Zero) ? null : new ITurnToParameterAngleProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  protected bool swigCMemOwn;
  private HandleRef swigCPtr;
}
}
