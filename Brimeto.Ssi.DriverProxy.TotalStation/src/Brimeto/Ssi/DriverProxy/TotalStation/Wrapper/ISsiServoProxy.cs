/*
 * Wraps a native servo interface for turn-to operations. A caller can query capabilities with
 * listSupportedTurnToParameterTypes, isTurnToParameterSupported and the feature queries for a
 * given parameter type, then build owned parameter or feature objects with the create methods. A
 * turn starts with either turnTo overload; its progress comes from getTurnToState or listener
 * callbacks, and cancelTurnTo stops it. Every method forwards the stored native pointer to
 * NativeBindings and rethrows any exception the native call left pending.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	public class ISsiServoProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer and this class stores the original; cMemoryOwn decides
  /// whether Dispose deletes the native object.
  /// </summary>
  internal ISsiServoProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiServoProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetServoHandle(ISsiServoProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiServoProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        // Only owning wrappers delete the native object; the zeroed handle below makes a later
        // Dispose or finalizer a no-op.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiServoProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiServoProxy) && ((ISsiServoProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    // The address is cut to 32 bits, so 0x100000010 and 0x10 both hash to 16.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void addTurnToStateChangedListener(ITurnToStateChangedListenerProxy listener) {
    // The listener goes to the native side as its native pointer.
    NativeBindings.ISsiServoProxy_addTurnToStateChangedListener__SWIG_0(swigCPtr, ITurnToStateChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeTurnToStateChangedListener(ITurnToStateChangedListenerProxy listener) {
    NativeBindings.ISsiServoProxy_removeTurnToStateChangedListener__SWIG_0(swigCPtr, ITurnToStateChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual TurnToStateProxy getTurnToState() {
    // The int is cast to TurnToStateProxy without a range check.
    int ret = NativeBindings.ISsiServoProxy_getTurnToState(swigCPtr);
        if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
return (TurnToStateProxy)ret; }

  public virtual TurnToParameterTypeVector listSupportedTurnToParameterTypes() {
    // The wrapper owns the native vector, so disposing it frees the list.
    TurnToParameterTypeVector ret = new TurnToParameterTypeVector(NativeBindings.ISsiServoProxy_listSupportedTurnToParameterTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTurnToParameterSupported(TurnToParameterTypeProxy turnToParameterType) {
    bool ret = NativeBindings.ISsiServoProxy_isTurnToParameterSupported(swigCPtr, (int)turnToParameterType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual TurnToFeatureTypeVector listSupportedTurnToFeatureTypes(TurnToParameterTypeProxy turnToParameterType) {
    // The feature list depends on the parameter type passed, which is converted to its integer
    // value.
    TurnToFeatureTypeVector ret = new TurnToFeatureTypeVector(NativeBindings.ISsiServoProxy_listSupportedTurnToFeatureTypes(swigCPtr, (int)turnToParameterType), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTurnToFeatureSupported(TurnToParameterTypeProxy turnToParameterType, TurnToFeatureTypeProxy turnToFeatureType) {
    // Checks a parameter type and a feature type together, both as integers.
    bool ret = NativeBindings.ISsiServoProxy_isTurnToFeatureSupported(swigCPtr, (int)turnToParameterType, (int)turnToFeatureType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ITurnToParameterProxy createTurnToParameter(TurnToParameterTypeProxy turnToParameterType) {
    global::System.IntPtr cPtr = NativeBindings.ISsiServoProxy_createTurnToParameter(swigCPtr, (int)turnToParameterType);
    // A zero pointer gives null; otherwise the caller owns the parameter and must dispose it.
    ITurnToParameterProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ITurnToParameterProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ITurnToFeatureProxy createTurnToFeature(TurnToFeatureTypeProxy turnToFeatureType) {
    global::System.IntPtr cPtr = NativeBindings.ISsiServoProxy_createTurnToFeature(swigCPtr, (int)turnToFeatureType);
    // Same ownership as createTurnToParameter: the returned feature wrapper deletes its native
    // object on Dispose.
    ITurnToFeatureProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ITurnToFeatureProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void turnTo(ITurnToParameterProxy parameter) {
    // This overload passes the parameter's native pointer.
    NativeBindings.ISsiServoProxy_turnTo__SWIG_0(swigCPtr, ITurnToParameterProxy.GetCPtr(parameter));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void turnTo(TurnToSettingsProxy turnToSettings) {
    // This overload passes the settings object's handle.
    NativeBindings.ISsiServoProxy_turnTo__SWIG_1(swigCPtr, TurnToSettingsProxy.GetHandleRef(turnToSettings));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void cancelTurnTo() {
    NativeBindings.ISsiServoProxy_cancelTurnTo(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiServoProxy getSsiServo(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiServoProxy_getSsiServo(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // The wrapper is non-owning, so disposing it leaves the native interface alive; null means no
    // pointer was returned.
    ISsiServoProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiServoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }
}
}
