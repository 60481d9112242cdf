/*
 * Wraps a native turn-to feature object in a disposable .NET proxy that holds a native handle and
 * a flag saying whether this proxy owns that object. Dispose, or the finalizer that calls it,
 * deletes the native object only when the flag is set. Instance calls pass the handle to
 * NativeBindings and then rethrow any exception left pending there. The static getters turn a base
 * proxy into a speed, dual-speed or servo-focus proxy, or into null when the native side returns a
 * zero pointer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

public class ITurnToFeatureProxy : IDisposable {
  /// <summary>
  /// cMemoryOwn decides deletion: true makes Dispose delete the native object, false means Dispose
  /// only clears the handle.
  /// </summary>
  internal ITurnToFeatureProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITurnToFeatureProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurnToFeatureProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // The zero-handle test makes a second Dispose, or the finalizer after an explicit Dispose,
      // do nothing beyond SuppressFinalize.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurnToFeatureProxy_Interface(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    if (object.ReferenceEquals(this, obj)) 
        return true;
    return obj is ITurnToFeatureProxy && ((ITurnToFeatureProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    // The hash is the native address cast to int, so proxies that Equals finds equal also share a
    // hash.
    return (int) swigCPtr.Handle.ToInt64();
  }

  public virtual TurnToFeatureTypeProxy getType() {
    int ret = NativeBindings.ITurnToFeatureProxy_getType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (TurnToFeatureTypeProxy)ret;
  }

  public static ITurnToFeatureSpeedProxy getTurnToFeatureSpeed(ITurnToFeatureProxy iObj) {
    IntPtr cPtr = NativeBindings.ITurnToFeatureProxy_getTurnToFeatureSpeed(ITurnToFeatureProxy.GetCPtr(iObj));
    // The proxy is built with ownership false, so disposing it never deletes the native object,
    // and a null iObj is passed on as a zero handle.
    ITurnToFeatureSpeedProxy ret = (cPtr == IntPtr.Zero) ? null : new ITurnToFeatureSpeedProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITurnToFeatureDualSpeedProxy getTurnToFeatureDualSpeed(ITurnToFeatureProxy iObj) {
    IntPtr cPtr = NativeBindings.ITurnToFeatureProxy_getTurnToFeatureDualSpeed(ITurnToFeatureProxy.GetCPtr(iObj));
    ITurnToFeatureDualSpeedProxy ret = (cPtr == IntPtr.Zero) ? null : new ITurnToFeatureDualSpeedProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITurnToFeatureServoFocusProxy getTurnToFeatureServoFocus(ITurnToFeatureProxy iObj) {
    IntPtr cPtr = NativeBindings.ITurnToFeatureProxy_getTurnToFeatureServoFocus(ITurnToFeatureProxy.GetCPtr(iObj));
    ITurnToFeatureServoFocusProxy ret = (cPtr == IntPtr.Zero) ? null : new ITurnToFeatureServoFocusProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  protected bool swigCMemOwn;
  private HandleRef swigCPtr;
}
}
