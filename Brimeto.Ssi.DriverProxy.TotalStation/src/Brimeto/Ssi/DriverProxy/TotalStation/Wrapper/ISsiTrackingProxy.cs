/*
 * Exposes a native tracking controller to managed code. Through it, callers list and check
 * supported tracking modes, test whether a target can be tracked (optionally in a given mode),
 * start and stop tracking with or without a mode, and read the current tracking state. It also
 * registers listeners for tracking observations and tracking-state changes. getSsiTracking
 * produces the wrapper from a general interface object and never gives it ownership. Each instance
 * member forwards the native handle and, once the native call returns, rethrows any pending native
 * exception before returning a result.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiTrackingProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted by the upcast binding; this class stores the
  /// unconverted one, which every method below hands to the native side.
  /// </summary>
  internal ISsiTrackingProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiTrackingProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ISsiTrackingProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiTrackingProxy() {
    Dispose();
  }

  public override void Dispose() {
    // The lock keeps two threads calling Dispose at once from both reaching the delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiTrackingProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // base.Dispose runs on every call, including repeats, after this class has released or
      // zeroed its own handle.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool returnValue = false;
    ISsiTrackingProxy p = obj as ISsiTrackingProxy;
    if (p != null)
      returnValue = ((ISsiTrackingProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    return returnValue;
  }

  public override int GetHashCode() {
    // Truncation to int drops the upper address bits; equal wrappers still get equal hashes
    // because both come from the same address.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual TrackingModeVector listSupportedTrackingModes() {
    // The vector is wrapped with its ownership flag set to true, unlike the tracking wrapper
    // itself, which getSsiTracking creates with false.
    TrackingModeVector ret = new TrackingModeVector(NativeBindings.ISsiTrackingProxy_listSupportedTrackingModes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTrackingModeSupported(TrackingModeProxy mode) {
    bool ret = NativeBindings.ISsiTrackingProxy_isTrackingModeSupported(swigCPtr, (int)mode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTargetSupported(ITargetProxy target) {
    bool ret = NativeBindings.ISsiTrackingProxy_isTargetSupported__SWIG_0(swigCPtr, ITargetProxy.GetHandle(target));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// This overload asks the same question with a mode passed as its underlying integer; the
  /// parameter is named speed but takes a TrackingModeProxy.
  /// </summary>
  public virtual bool isTargetSupported(ITargetProxy target, TrackingModeProxy speed) {
    bool ret = NativeBindings.ISsiTrackingProxy_isTargetSupported__SWIG_1(swigCPtr, ITargetProxy.GetHandle(target), (int)speed);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void addTrackingObservationsListener(ITrackingObservationsListenerProxy listener) {
    NativeBindings.ISsiTrackingProxy_addTrackingObservationsListener__SWIG_0(swigCPtr, ITrackingObservationsListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeTrackingObservationsListener(ITrackingObservationsListenerProxy listener) {
    NativeBindings.ISsiTrackingProxy_removeTrackingObservationsListener__SWIG_0(swigCPtr, ITrackingObservationsListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void addTrackingStateChangedListener(ITrackingStateChangedListenerProxy listener) {
    NativeBindings.ISsiTrackingProxy_addTrackingStateChangedListener__SWIG_0(swigCPtr, ITrackingStateChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeTrackingStateChangedListener(ITrackingStateChangedListenerProxy listener) {
    NativeBindings.ISsiTrackingProxy_removeTrackingStateChangedListener__SWIG_0(swigCPtr, ITrackingStateChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual TrackingStateProxy getTrackingState() {
    int ret = NativeBindings.ISsiTrackingProxy_getTrackingState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // The native integer is cast without a range check, so an unknown value becomes an unnamed
    // TrackingStateProxy value.
    return (TrackingStateProxy)ret;
  }

  public virtual void startTracking() {
    NativeBindings.ISsiTrackingProxy_startTracking__SWIG_0(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Unlike the parameterless overload, which calls a separate native entry with no mode, this one
  /// passes the chosen mode as an integer.
  /// </summary>
  public virtual void startTracking(TrackingModeProxy speed) {
    NativeBindings.ISsiTrackingProxy_startTracking__SWIG_1(swigCPtr, (int)speed);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void stopTracking() {
    NativeBindings.ISsiTrackingProxy_stopTracking(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiTrackingProxy getSsiTracking(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.getSsiTracking(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // A zero pointer yields null. A non-zero one is wrapped without ownership, so this wrapper's
    // Dispose never deletes the native tracking object.
    ISsiTrackingProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiTrackingProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
