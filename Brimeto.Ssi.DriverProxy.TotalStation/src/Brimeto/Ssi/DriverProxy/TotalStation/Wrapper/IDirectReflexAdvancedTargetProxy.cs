/*
 * Wraps a native direct-reflex target that adds weak-signal use and a search range with minimum
 * and maximum bounds. The proxy holds its own native pointer and passes an upcast pointer to
 * IDirectReflexTargetProxy, which in turn passes a further upcast to ITargetProxy, so each class
 * in the chain addresses the same object through its own pointer. Getters and setters forward
 * straight to NativeBindings and rethrow any exception the binding leaves pending after the call.
 * The limits and the current range are read separately, and they are not checked against each
 * other here.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDirectReflexAdvancedTargetProxy : IDirectReflexTargetProxy {
  private HandleRef swigCPtr;

  internal IDirectReflexAdvancedTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGIDirectReflexAdvancedTargetProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);

  }

  internal static HandleRef GetAdvancedHandle(IDirectReflexAdvancedTargetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

 ~IDirectReflexAdvancedTargetProxy() {
    Dispose();
  }

  /// <summary>
  /// Only an owning proxy deletes the native object. Afterwards the parent's Dispose runs and
  /// clears its own pointer in the same way.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDirectReflexAdvancedTargetProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Two proxies are equal only when both are this type and hold the same native pointer. Two
  /// disposed proxies both hold zero, so they compare equal.
  /// </summary>
  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IDirectReflexAdvancedTargetProxy)
      equal = (((IDirectReflexAdvancedTargetProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual bool isUsingWeakSignal() {
    bool ret = NativeBindings.IDirectReflexAdvancedTargetProxy_isUsingWeakSignal(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void useWeakSignal(bool weakSignal) {
    NativeBindings.IDirectReflexAdvancedTargetProxy_useWeakSignal(swigCPtr, weakSignal);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getDRSearchRangeMinLimit() {
    double ret = NativeBindings.IDirectReflexAdvancedTargetProxy_getDRSearchRangeMinLimit(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getDRSearchRangeMaxLimit() {
    double ret = NativeBindings.IDirectReflexAdvancedTargetProxy_getDRSearchRangeMaxLimit(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getDRSearchRangeMin() {
    double ret = NativeBindings.IDirectReflexAdvancedTargetProxy_getDRSearchRangeMin(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The value is passed to native code as given; it is not compared here with
  /// getDRSearchRangeMinLimit or the current maximum.
  /// </summary>
  public virtual void setDRSearchRangeMin(double rangeMin) {
    NativeBindings.IDirectReflexAdvancedTargetProxy_setDRSearchRangeMin(swigCPtr, rangeMin);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getDRSearchRangeMax() {
    double ret = NativeBindings.IDirectReflexAdvancedTargetProxy_getDRSearchRangeMax(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The same applies to the maximum: it is not checked here against getDRSearchRangeMaxLimit or
  /// the current minimum.
  /// </summary>
  public virtual void setDRSearchRangeMax(double rangeMax) {
    NativeBindings.IDirectReflexAdvancedTargetProxy_setDRSearchRangeMax(swigCPtr, rangeMax);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
