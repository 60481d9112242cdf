/*
 * Wraps a native radio configuration object behind a pointer handle and forwards channel and
 * network id get/set calls, their min/max queries and the radio mode query to NativeBindings.
 * After every native call, the method checks a pending-exception slot and rethrows anything found
 * there. Dispose deletes the native object only when this wrapper owns it, and afterwards leaves
 * the handle at zero.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IRadioConfigurationTSProxy : IDisposable {
  /// <summary>
  /// Native pointer paired with this wrapper, so the wrapper stays reachable during a native call;
  /// it is reset to zero after disposal.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; protected so derived wrappers' Dispose
  /// can read and clear the same flag.
  /// </summary>
  protected bool swigCMemOwn;

  internal IRadioConfigurationTSProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native calls receive a null pointer instead of a C#
  /// NullReferenceException.
  /// </summary>
  internal static HandleRef GetCPtr(IRadioConfigurationTSProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer routes to Dispose, so an owned native object is still deleted if no one disposed
  /// the wrapper.
  /// </summary>
  ~IRadioConfigurationTSProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    // The flag is cleared before the delete and the handle is zeroed after it, so a second
    // Dispose, from code or the finalizer, skips the delete.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IRadioConfigurationTSProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    if (null == obj || !(obj is IRadioConfigurationTSProxy)) {
      return false;
    }
    // Identity is the native address: two distinct wrappers around the same native pointer compare
    // equal.
    return ((IRadioConfigurationTSProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    // The 64-bit address is cast to int, keeping its low 32 bits; wrappers that are equal get
    // equal hashes, as Equals requires.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void SetChannel(int nChannel) {
    NativeBindings.IRadioConfigurationTSProxy_SetChannel(swigCPtr, nChannel);
    // Native errors are parked in ExceptionState instead of crossing the boundary; this check
    // turns them into a C# exception right after the call, and every method here does the same.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual int GetChannel() {
    int ret = NativeBindings.IRadioConfigurationTSProxy_GetChannel(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// GetChannelMin and GetChannelMax report the channel range from the native side; SetChannel does
  /// no range check of its own in this class.
  /// </summary>
  public virtual int GetChannelMin() {
    int ret = NativeBindings.IRadioConfigurationTSProxy_GetChannelMin(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual int GetChannelMax() {
    int ret = NativeBindings.IRadioConfigurationTSProxy_GetChannelMax(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void SetNetworkId(int nNetworkId) {
    NativeBindings.IRadioConfigurationTSProxy_SetNetworkId(swigCPtr, nNetworkId);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual int GetNetworkId() {
    int ret = NativeBindings.IRadioConfigurationTSProxy_GetNetworkId(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual int GetNetworkIdMin() {
    int ret = NativeBindings.IRadioConfigurationTSProxy_GetNetworkIdMin(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual int GetNetworkIdMax() {
    int ret = NativeBindings.IRadioConfigurationTSProxy_GetNetworkIdMax(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual RadioModeProxy GetRadioMode() {
    int ret = NativeBindings.IRadioConfigurationTSProxy_GetRadioMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // The native int is cast straight to the enum, so a number with no named member still comes
    // back as a RadioModeProxy holding that number.
    return (RadioModeProxy)ret;
  }

}

}
