/*
 * Gives managed code access to a native idle-angles interface: a current reading via
 * getIdleAngles, a streaming state that startStreamingIdleAngles and stopStreamingIdleAngles
 * drive, and two kinds of listeners that are added and removed through native handles. Every call
 * forwards swigCPtr plus any converted argument to NativeBindings and then rethrows an exception
 * left pending by the native side, so a failing call returns nothing. Disposal, equality and
 * hashing work on the stored native pointer as in the sibling proxies.
 */
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{

using System;
using System.Runtime.InteropServices;

public class ISsiIdleAnglesProxy : ISsiInterfaceProxy {
  HandleRef swigCPtr;

  internal ISsiIdleAnglesProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiIdleAnglesProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiIdleAnglesProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiIdleAnglesProxy() {
    Dispose();
  }

  /// <summary>
  /// This class releases its own pointer first and then calls base.Dispose inside the same lock, so
  /// both parts of the teardown happen together for concurrent callers.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteISsiIdleAnglesProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
      bool retVal;
      if (obj == null)
          retVal = false;
      else
      {
          ISsiIdleAnglesProxy p = obj as ISsiIdleAnglesProxy;
          if (p == null)
              retVal = false;
          else
              retVal = this.swigCPtr.Handle.ToInt64() == p.swigCPtr.Handle.ToInt64();
      }
      return retVal;
  }

  public override int GetHashCode()
  {
      return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The listener crosses to the native side as the handle from
  /// IIdleAnglesChangedListenerProxy.getNativeHandle, not as the managed object itself.
  /// </summary>
  public virtual void addIdleAnglesChangedListener(IIdleAnglesChangedListenerProxy listener) {
    NativeBindings.ISsiIdleAnglesProxy_addIdleAnglesChangedListener(swigCPtr, IIdleAnglesChangedListenerProxy.getNativeHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeIdleAnglesChangedListener(IIdleAnglesChangedListenerProxy listener) {
    NativeBindings.ISsiIdleAnglesProxy_removeIdleAnglesChangedListener(swigCPtr, IIdleAnglesChangedListenerProxy.getNativeHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Streaming-state listeners are converted with IStreamingStateChangedListenerProxy.getCPtr
  /// rather than the getNativeHandle used for idle-angle listeners.
  /// </summary>
  public virtual void addStreamingStateChangedListener(IStreamingStateChangedListenerProxy listener) {
    NativeBindings.ISsiIdleAnglesProxy_addStreamingStateChangedListener(swigCPtr, IStreamingStateChangedListenerProxy.getCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeStreamingStateChangedListener(IStreamingStateChangedListenerProxy listener) {
    NativeBindings.ISsiIdleAnglesProxy_removeStreamingStateChangedListener(swigCPtr, IStreamingStateChangedListenerProxy.getCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The native result arrives as an integer and is cast straight to StreamingStateProxy; the cast
  /// does not check that the value names a defined member.
  /// </summary>
  public virtual StreamingStateProxy getStreamingState() {
    StreamingStateProxy ret = (StreamingStateProxy)NativeBindings.ISsiIdleAnglesProxy_getStreamingState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The returned SphericalAnglesProxy is created with its ownership flag set, which makes the
  /// caller's wrapper responsible for the native angles object.
  /// </summary>
  public virtual SphericalAnglesProxy getIdleAngles() {
    SphericalAnglesProxy ret = new SphericalAnglesProxy(NativeBindings.ISsiIdleAnglesProxy_getIdleAngles(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void startStreamingIdleAngles() {
    NativeBindings.ISsiIdleAnglesProxy_startStreamingIdleAngles(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void stopStreamingIdleAngles() {
    NativeBindings.ISsiIdleAnglesProxy_stopStreamingIdleAngles(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Looks up the idle-angles interface through the base pointer of iObj; a zero result maps to
  /// null, and a found object is wrapped without ownership.
  /// </summary>
  public static ISsiIdleAnglesProxy getSsiIdleAngles(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiIdleAnglesProxy_getSsiIdleAngles(ISsiInterfaceProxy.getCPtr(iObj));
    ISsiIdleAnglesProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiIdleAnglesProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
