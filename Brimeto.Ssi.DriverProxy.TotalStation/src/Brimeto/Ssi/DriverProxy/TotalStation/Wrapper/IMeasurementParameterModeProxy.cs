/*
 * Wraps a native measurement-mode parameter object so managed code can list, test, read and set
 * its measurement mode. The proxy keeps its own handle to the native object and gives the base
 * parameter proxy an upcast pointer, so both layers refer to the same object through different
 * handles. Each native call is followed by a check of NativeBindings.ExceptionState, which turns
 * an error recorded during the call into a managed exception. Dispose frees the native object only
 * when this proxy owns it, then lets the base clear its own handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IMeasurementParameterModeProxy : IMeasurementParameterProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted by the upcast binding, while swigCPtr keeps the
  /// unconverted pointer for the mode-specific native calls.
  /// </summary>
  internal IMeasurementParameterModeProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGIMeasurementParameterModeUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getModeHandleRef(IMeasurementParameterModeProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMeasurementParameterModeProxy() {
    Dispose();
  }

  /// <summary>
  /// Clearing swigCMemOwn before the delete means the base Dispose, which reads the same protected
  /// flag, skips its own delete and only zeroes its handle, so the native object is freed once; a
  /// second call finds a zero handle here and does nothing.
  /// </summary>
  override public void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteIMeasurementParameterModeProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
        var otherObj = obj as IMeasurementParameterModeProxy;
        if ( ( otherObj == null ) || ( ((IMeasurementParameterModeProxy)obj).swigCPtr.Handle.ToInt64() != swigCPtr.Handle.ToInt64() ) ) {
            return false;
        }
        else {
            return true;
        }
    }
    
  public override int GetHashCode() {
        return (int)swigCPtr.Handle.ToInt64();
  }
  public virtual MeasurementModeVector listSupportedMeasurementModes() {
    // The vector is created as owner of the returned native list, so disposing it frees that list.
    MeasurementModeVector ret = new MeasurementModeVector(NativeBindings.IMeasurementParameterModeProxy_listSupportedMeasurementModes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isMeasurementModeSupported(MeasurementModeProxy measurementMode) {
    bool ret = NativeBindings.IMeasurementParameterModeProxy_isMeasurementModeSupported(swigCPtr, (int)measurementMode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual MeasurementModeProxy getMode() {
    MeasurementModeProxy ret = (MeasurementModeProxy)NativeBindings.IMeasurementParameterModeProxy_getMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setMode(MeasurementModeProxy measurementMode) {
    NativeBindings.IMeasurementParameterModeProxy_setMode(swigCPtr, (int)measurementMode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
