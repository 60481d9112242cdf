/*
 * Base wrapper for a native measurement parameter, holding the handle and the ownership flag that
 * the specialized parameter proxies share. getMeasurementParameterType reads which kind of
 * parameter the native object reports, and the static getters ask the native side for a typed view
 * of a given parameter. Views are created without ownership, so disposing them leaves the native
 * object alone. Every native call is followed by a pending-exception check that rethrows errors
 * recorded during the call.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IMeasurementParameterProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Set by the constructor and cleared by the first Dispose that deletes the native object;
  /// derived proxies read and clear it too, so only one layer deletes.
  /// </summary>
  protected bool swigCMemOwn;

  internal IMeasurementParameterProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null proxy maps to a zero handle, which lets the static getters pass a null argument
  /// straight to the native side.
  /// </summary>
  internal static HandleRef getCPtr(IMeasurementParameterProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMeasurementParameterProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteIMeasurementParameterProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
        var otherObj = obj as IMeasurementParameterProxy;
        // Two proxies are equal when they hold the same native address, even as separate managed
        // objects; disposed proxies all hold a zero handle and so compare equal to each other.
        if ( ( otherObj == null ) || ( ((IMeasurementParameterProxy)obj).swigCPtr.Handle.ToInt64() != swigCPtr.Handle.ToInt64() ) ) {
            return false;
        }
        else {
            return true;
        }
    }
    
  public override int GetHashCode() {
        return (int)swigCPtr.Handle.ToInt64();
  }
  public virtual MeasurementParameterTypeProxy getMeasurementParameterType() {
    MeasurementParameterTypeProxy ret = (MeasurementParameterTypeProxy)NativeBindings.IMeasurementParameterProxy_getMeasurementParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IMeasurementParameterDistancePrecisionProxy getMeasurementParameterDistancePrecision(IMeasurementParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.IMeasurementParameterProxy_getMeasurementParameterDistancePrecision(IMeasurementParameterProxy.getCPtr(iObj));
    // A zero result yields null; any other pointer is wrapped with ownership false, so disposing
    // the returned view never deletes the native object.
    IMeasurementParameterDistancePrecisionProxy ret = (cPtr == IntPtr.Zero) ? null : new IMeasurementParameterDistancePrecisionProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IMeasurementParameterModeProxy getMeasurementParameterMode(IMeasurementParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.IMeasurementParameterProxy_getMeasurementParameterMode(IMeasurementParameterProxy.getCPtr(iObj));
    IMeasurementParameterModeProxy ret = (cPtr == IntPtr.Zero) ? null : new IMeasurementParameterModeProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IMeasurementParameterPointListProxy getMeasurementParameterPointList(IMeasurementParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.IMeasurementParameterProxy_getMeasurementParameterPointList(IMeasurementParameterProxy.getCPtr(iObj));
    IMeasurementParameterPointListProxy ret = (cPtr == IntPtr.Zero) ? null : new IMeasurementParameterPointListProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IMeasurementParameterEdmTimeoutProxy getMeasurementParameterEdmTimeout(IMeasurementParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.IMeasurementParameterProxy_getMeasurementParameterEdmTimeout(IMeasurementParameterProxy.getCPtr(iObj));
    IMeasurementParameterEdmTimeoutProxy ret = (cPtr == IntPtr.Zero) ? null : new IMeasurementParameterEdmTimeoutProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
