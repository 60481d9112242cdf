/*
 * Wraps a native point-measuring interface. A caller registers state and data listeners, checks
 * which parameter types are supported, creates parameter objects, and starts or cancels a
 * measurement with a vector of those parameters. Each method passes the swigCPtr handle to a
 * NativeBindings function. It then rethrows any error the native side left in ExceptionState.
 * Proxies come from getSsiMeasurePoints, which takes no ownership, and are released through
 * Dispose or the finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using Brimeto.Ssi.DriverProxy.Common.Wrapper;

public class ISsiMeasurePointsProxy : ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class holds the upcast pointer and this class the typed pointer; both refer to the
  /// same native object.
  /// </summary>
  internal ISsiMeasurePointsProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiMeasurePointsProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ISsiMeasurePointsProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiMeasurePointsProxy() {
    Dispose();
  }

  public override void Dispose() {
    // Only an owning proxy deletes the native object. The handle is then zeroed so a repeated call
    // skips the delete, and base.Dispose releases the base handle.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiMeasurePointsProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    // Two proxies are equal when they wrap the same native address, whatever their ownership.
    return (obj is ISsiMeasurePointsProxy) && swigCPtr.Handle.ToInt64().Equals( ((ISsiMeasurePointsProxy)obj).swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    // The 64-bit address is cast to int, which in the default unchecked context keeps only the low
    // 32 bits.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void addMeasurementStateChangedListener(IMeasurementStateChangedListenerProxy listener) {
    // The listener goes to native code as the handle from getStateHandleRef; removal passes its
    // handle the same way.
    NativeBindings.ISsiMeasurePointsProxy_addMeasurementStateChangedListener(swigCPtr, IMeasurementStateChangedListenerProxy.getStateHandleRef(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeMeasurementStateChangedListener(IMeasurementStateChangedListenerProxy listener) {
    NativeBindings.ISsiMeasurePointsProxy_removeMeasurementStateChangedListener(swigCPtr, IMeasurementStateChangedListenerProxy.getStateHandleRef(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void addDataListener(IDataListenerProxy listener) {
    // Data listeners are passed through IDataListenerProxy.GetListenerHandle, not the
    // state-listener handle helper.
    NativeBindings.ISsiMeasurePointsProxy_addDataListener(swigCPtr, IDataListenerProxy.GetListenerHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeDataListener(IDataListenerProxy listener) {
    NativeBindings.ISsiMeasurePointsProxy_removeDataListener(swigCPtr, IDataListenerProxy.GetListenerHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual MeasurementStateProxy getMeasurementState() {
    // The state comes back as an int and is cast; C# accepts an int that matches no enum member
    // without error.
    int ret = NativeBindings.ISsiMeasurePointsProxy_getMeasurementState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (MeasurementStateProxy)ret;
  }

  public virtual MeasurementParameterTypeVector listSupportedMeasurementParameterTypes() {
    // The vector is built with ownership true, so disposing it frees the native vector it wraps.
    MeasurementParameterTypeVector ret = new MeasurementParameterTypeVector(NativeBindings.ISsiMeasurePointsProxy_listSupportedMeasurementParameterTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isMeasurementParameterSupported(MeasurementParameterTypeProxy measurementParameterType) {
    // The enum goes to native code as its integer value.
    bool ret = NativeBindings.ISsiMeasurePointsProxy_isMeasurementParameterSupported(swigCPtr, (int)measurementParameterType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual IMeasurementParameterProxy createMeasurementParameter(MeasurementParameterTypeProxy parameterType) {
    IntPtr cPtr = NativeBindings.ISsiMeasurePointsProxy_createMeasurementParameter(swigCPtr, (int)parameterType);
    // A zero pointer from native code gives null; otherwise the caller owns the new parameter and
    // disposing it deletes the native object.
    IMeasurementParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new IMeasurementParameterProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void measure(MeasurementParameterVector parameters) {
    // Only the vector's native pointer is passed, so the vector must not be disposed before this
    // call.
    NativeBindings.ISsiMeasurePointsProxy_measure(swigCPtr, MeasurementParameterVector.getCPtr(parameters));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void cancelMeasure() {
    NativeBindings.ISsiMeasurePointsProxy_cancelMeasure(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiMeasurePointsProxy getSsiMeasurePoints(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiMeasurePointsProxy_getSsiMeasurePoints(ISsiInterfaceProxy.getCPtr(iObj));
    // A zero pointer means the object offers no point measuring, which gives null; the proxy does
    // not own the native object.
    ISsiMeasurePointsProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiMeasurePointsProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
