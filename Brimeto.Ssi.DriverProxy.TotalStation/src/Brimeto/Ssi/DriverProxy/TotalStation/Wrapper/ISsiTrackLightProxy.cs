/*
 * Wraps a native track light pointer and forwards each query or change through NativeBindings,
 * checking the pending native exception after every call and rethrowing it on the caller's thread.
 * Instances come from getSsiTrackLight, which looks up the track light on an existing interface
 * wrapper. isTrackLightStateSupported and listSupportedTrackLightStates let a caller test a state
 * before setTrackLightState. Dispose deletes the native object only when the wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps the native track light interface: supported states, reading and setting the light state.
/// </summary>
public class ISsiTrackLightProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  /// <summary>
  /// Holds the derived-type pointer, while the base class receives the pointer produced by the
  /// NativeBindings upcast of the same address.
  /// </summary>
  private HandleRef swigCPtr;

  internal ISsiTrackLightProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiTrackLightProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so static helpers can pass it to native calls without
  /// dereferencing.
  /// </summary>
  internal static HandleRef GetCPtr(ISsiTrackLightProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// A wrapper that is never disposed explicitly still releases an owned pointer when finalized.
  /// </summary>
  ~ISsiTrackLightProxy() {
    Dispose();
  }

  /// <summary>
  /// Clearing swigCMemOwn before the delete and zeroing the handle afterwards makes any later
  /// Dispose skip native release.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiTrackLightProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Equality compares native addresses, so two wrappers over one pointer are equal; after Dispose
  /// both handles are zero, so disposed wrappers also compare equal.
  /// </summary>
  public override bool Equals(object obj) {
    bool returnValue = false;
    ISsiTrackLightProxy p = obj as ISsiTrackLightProxy;
    if (p != null)
      returnValue = ((ISsiTrackLightProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    return returnValue;
  }

  /// <summary>
  /// Truncating the address to int keeps equal wrappers hashing alike, though distinct addresses
  /// may collide.
  /// </summary>
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual TrackLightStateVector listSupportedTrackLightStates() {
    // The caller owns this vector; each call returns a fresh list.
    TrackLightStateVector ret = new TrackLightStateVector(NativeBindings.ISsiTrackLightProxy_listSupportedTrackLightStates(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTrackLightStateSupported(TrackLightStateProxy state) {
    bool ret = NativeBindings.ISsiTrackLightProxy_isTrackLightStateSupported(swigCPtr, (int)state);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual TrackLightStateProxy getTrackLightState() {
    int ret = NativeBindings.ISsiTrackLightProxy_getTrackLightState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // Unchecked cast from the native integer.
    return (TrackLightStateProxy)ret;
  }

  /// <summary>
  /// Check the state with isTrackLightStateSupported first; an unsupported state is rejected
  /// natively and rethrown here.
  /// </summary>
  public virtual void setTrackLightState(TrackLightStateProxy state) {
    NativeBindings.ISsiTrackLightProxy_setTrackLightState(swigCPtr, (int)state);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiTrackLightProxy getSsiTrackLight(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.getSsiTrackLight(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Null when the device has no track light; the wrapper never deletes the native object.
    ISsiTrackLightProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiTrackLightProxy(cPtr, false);
    // If this throws, the wrapper just built is dropped; it does not own the pointer, so its
    // finalizer deletes nothing.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
