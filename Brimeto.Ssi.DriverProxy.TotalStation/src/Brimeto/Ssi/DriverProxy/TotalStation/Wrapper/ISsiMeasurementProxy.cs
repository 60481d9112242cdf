/*
 * Wraps a native measurement interface that reports the supported measurement types and, for each
 * type, the supported parameter types. It creates parameter objects and runs a measurement from
 * settings, returning the observations. State listeners can be added and removed, the current
 * state read, the last data fetched again and a running measurement cancelled. Every call passes
 * swigCPtr to NativeBindings and rethrows any error left in ExceptionState once the call returns.
 * Proxies come from getSsiMeasurement, which takes no ownership, and are released through Dispose
 * or the finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using Brimeto.Ssi.DriverProxy.Common.Wrapper;

public class ISsiMeasurementProxy : ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class holds the upcast pointer and this class the typed pointer; cMemoryOwn decides
  /// whether Dispose deletes the native object.
  /// </summary>
  internal ISsiMeasurementProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiMeasurementProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ISsiMeasurementProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiMeasurementProxy() {
    Dispose();
  }

  public override void Dispose() {
    // Only an owning proxy deletes the native object. The handle is then zeroed so a repeated call
    // skips the delete, and base.Dispose releases the base handle.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiMeasurementProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    // Equality is by native address, so two proxies over one native object are equal.
    return (obj is ISsiMeasurementProxy) && swigCPtr.Handle.ToInt64().Equals( ((ISsiMeasurementProxy)obj).swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    // In the default unchecked context the cast keeps the low 32 bits; for example, 0x100000010
    // and 0x10 both hash to 16.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void addMeasurementStateChangedListener(IMeasurementStateChangedListenerProxy listener) {
    // The listener reaches native code as the handle from getStateHandleRef; removal passes its
    // handle the same way.
    NativeBindings.ISsiMeasurementProxy_addMeasurementStateChangedListener(swigCPtr, IMeasurementStateChangedListenerProxy.getStateHandleRef(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeMeasurementStateChangedListener(IMeasurementStateChangedListenerProxy listener) {
    NativeBindings.ISsiMeasurementProxy_removeMeasurementStateChangedListener(swigCPtr, IMeasurementStateChangedListenerProxy.getStateHandleRef(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual MeasurementStateProxy getMeasurementState() {
    // The int state is cast to the enum; a value with no matching member still casts without
    // error.
    int ret = NativeBindings.ISsiMeasurementProxy_getMeasurementState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (MeasurementStateProxy)ret;
  }

  public virtual MeasurementTypeVector listSupportedMeasurementTypes() {
    // The vector owns what it wraps, so disposing it frees the native vector.
    MeasurementTypeVector ret = new MeasurementTypeVector(NativeBindings.ISsiMeasurementProxy_listSupportedMeasurementTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isMeasurementTypeSupported(MeasurementTypeProxy measurementType) {
    bool ret = NativeBindings.ISsiMeasurementProxy_isMeasurementTypeSupported(swigCPtr, (int)measurementType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual MeasurementParameterTypeVector listSupportedMeasurementParameterTypes(MeasurementTypeProxy measurementType) {
    // Parameter support depends on the measurement type, which is passed as its integer value.
    MeasurementParameterTypeVector ret = new MeasurementParameterTypeVector(NativeBindings.ISsiMeasurementProxy_listSupportedMeasurementParameterTypes(swigCPtr, (int)measurementType), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isMeasurementParameterSupported(MeasurementTypeProxy measurementType, MeasurementParameterTypeProxy measurementParameterType) {
    // Both enums go to native code as their integer values.
    bool ret = NativeBindings.ISsiMeasurementProxy_isMeasurementParameterSupported(swigCPtr, (int)measurementType, (int)measurementParameterType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual IMeasurementParameterProxy createMeasurementParameter(MeasurementParameterTypeProxy parameterType) {
    IntPtr cPtr = NativeBindings.ISsiMeasurementProxy_createMeasurementParameter(swigCPtr, (int)parameterType);
    // A zero pointer gives null; otherwise the caller owns the new parameter and disposing it
    // deletes the native object.
    IMeasurementParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new IMeasurementParameterProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual TSObservationContainerProxy measure(MeasurementSettingsProxy settings) {
    // The settings go in as a native pointer. The result is wrapped as owning with no zero check,
    // so this never returns null.
    TSObservationContainerProxy ret = new TSObservationContainerProxy(NativeBindings.ISsiMeasurementProxy_measure(swigCPtr, MeasurementSettingsProxy.getCPtr(settings)), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual TSObservationContainerProxy getLastMeasurementData() {
    // Each call wraps a new owning container, so each result needs its own disposal.
    TSObservationContainerProxy ret = new TSObservationContainerProxy(NativeBindings.ISsiMeasurementProxy_getLastMeasurementData(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void cancelMeasure() {
    NativeBindings.ISsiMeasurementProxy_cancelMeasure(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiMeasurementProxy getSsiMeasurement(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiMeasurementProxy_getSsiMeasurement(ISsiInterfaceProxy.getCPtr(iObj));
    // A zero pointer means the object offers no measurement interface, which gives null; the proxy
    // does not own the native object.
    ISsiMeasurementProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiMeasurementProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
