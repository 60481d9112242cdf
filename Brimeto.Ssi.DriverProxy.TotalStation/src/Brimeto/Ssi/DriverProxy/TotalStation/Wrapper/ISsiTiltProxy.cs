/*
 * Exposes a native tilt sensor to managed code. Through it, callers query supported tilt states,
 * read the current tilt, start and stop a stream of tilt values, and register listeners for
 * tilt-state, tilt-value and streaming-state changes. getSsiTilt builds the wrapper from a general
 * interface object. Every other member forwards this wrapper's native handle and then rethrows any
 * exception the native side left pending. Native lifetime follows the ownership flag given to the
 * constructor, which getSsiTilt sets to false.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiTiltProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer converted by the upcast binding, while this class keeps
  /// the unconverted pointer that every method below passes on; the HandleRef keeps this wrapper
  /// reachable for the duration of each native call.
  /// </summary>
  internal ISsiTiltProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiTiltProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ISsiTiltProxy obj) {
    // A null wrapper maps to a zero handle rather than throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiTiltProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          // Only an owning wrapper deletes; after this block the handle is zero, so any later
          // method call passes a zero native pointer.
          NativeBindings.delete_ISsiTiltProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool returnValue = false;
    ISsiTiltProxy p = obj as ISsiTiltProxy;
    if (p != null)
      returnValue = ((ISsiTiltProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    return returnValue;
  }

  public override int GetHashCode() {
    // The 64-bit address is truncated to int, e.g. 0x1_0000_0010 gives 16; wrappers that are equal
    // share an address, so they still share a hash.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void addTiltStateChangedListener(ITiltStateChangedListenerProxy listener) {
    NativeBindings.ISsiTiltProxy_addTiltStateChangedListener__SWIG_0(swigCPtr, ITiltStateChangedListenerProxy.GetListenerHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeTiltStateChangedListener(ITiltStateChangedListenerProxy listener) {
    NativeBindings.ISsiTiltProxy_removeTiltStateChangedListener__SWIG_0(swigCPtr, ITiltStateChangedListenerProxy.GetListenerHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void addTiltChangedListener(ITiltChangedListenerProxy listener) {
    NativeBindings.ISsiTiltProxy_addTiltChangedListener__SWIG_0(swigCPtr, ITiltChangedListenerProxy.GetHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeTiltChangedListener(ITiltChangedListenerProxy listener) {
    NativeBindings.ISsiTiltProxy_removeTiltChangedListener__SWIG_0(swigCPtr, ITiltChangedListenerProxy.GetHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void addStreamingStateChangedListener(Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy listener) {
    NativeBindings.ISsiTiltProxy_addStreamingStateChangedListener__SWIG_4(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy.getCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeStreamingStateChangedListener(Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy listener) {
    NativeBindings.ISsiTiltProxy_removeStreamingStateChangedListener__SWIG_4(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IStreamingStateChangedListenerProxy.getCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.StreamingStateProxy getStreamingState() {
    int ret = NativeBindings.ISsiTiltProxy_getStreamingState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // The native integer is cast without a range check, so a value outside the enum's named
    // members yields an unnamed StreamingStateProxy value.
    return (Brimeto.Ssi.DriverProxy.Common.Wrapper.StreamingStateProxy)ret;
  }

  public virtual TiltStateVector listSupportedTiltStates() {
    // The list is wrapped with its ownership flag set to true, whereas getTilt below passes false
    // for its result.
    TiltStateVector ret = new TiltStateVector(NativeBindings.ISsiTiltProxy_listSupportedTiltStates(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTiltStateSupported(TiltStateProxy tiltState) {
    // The enum crosses to the native side as its underlying integer.
    bool ret = NativeBindings.ISsiTiltProxy_isTiltStateSupported(swigCPtr, (int)tiltState);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual LevelTiltProxy getTilt() {
    LevelTiltProxy ret = new LevelTiltProxy(NativeBindings.ISsiTiltProxy_getTilt(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void startStreamingTiltValues() {
    NativeBindings.ISsiTiltProxy_startStreamingTiltValues(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void stopStreamingTiltValues() {
    NativeBindings.ISsiTiltProxy_stopStreamingTiltValues(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiTiltProxy getSsiTilt(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.getSsiTilt(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // A zero native pointer yields null instead of a wrapper. A non-zero one is wrapped without
    // ownership, so disposing the wrapper leaves the native object alive. The wrapper is built
    // before the pending-exception check, so on failure it is dropped unused.
    ISsiTiltProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiTiltProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
