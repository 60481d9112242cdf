/*
 * Lets managed code inspect and change the radio settings of a native device interface. Supported
 * modes can be listed as a RadioModeVector or tested one at a time with isSupported;
 * createRadioConfiguration builds a configuration for a chosen mode, getRadioConfiguration reads
 * the current one, and setRadioConfiguration passes one back to the native side. The listed vector
 * and created configurations are owning and freed on Dispose, while the current configuration and
 * the interface from getSsiRadioConfiguration are wrapped without ownership. Every native call is
 * followed by a check of NativeBindings.ExceptionState that rethrows native errors.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiRadioConfigurationTSProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  internal ISsiRadioConfigurationTSProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiRadioConfigurationTSProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiRadioConfigurationTSProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiRadioConfigurationTSProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiRadioConfigurationTSProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null || !(obj is ISsiRadioConfigurationTSProxy)) return false;
    return swigCPtr.Handle.ToInt64() == ((ISsiRadioConfigurationTSProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode(){
    return (int)((Int64)swigCPtr.Handle);
  }

  public virtual RadioModeVector listSupportedRadioModes() {
    // The vector is owning, so disposing it frees the native list.
    RadioModeVector ret = new RadioModeVector(NativeBindings.ISsiRadioConfigurationTSProxy_listSupportedRadioModes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(RadioModeProxy mode) {
    // The mode is passed as its int value.
    bool ret = NativeBindings.ISsiRadioConfigurationTSProxy_isSupported(swigCPtr, (int)mode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual IRadioConfigurationTSProxy createRadioConfiguration(RadioModeProxy mode) {
    IntPtr cPtr = NativeBindings.ISsiRadioConfigurationTSProxy_createRadioConfiguration(swigCPtr, (int)mode);
    // Zero gives null; otherwise the wrapper owns the new configuration and its Dispose deletes
    // it.
    IRadioConfigurationTSProxy ret = (cPtr == IntPtr.Zero) ? null : new IRadioConfigurationTSProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual IRadioConfigurationTSProxy getRadioConfiguration() {
    // Unlike createRadioConfiguration, there is no zero check and ownership is false: a wrapper is
    // always returned, and disposing it leaves the native configuration in place.
    IRadioConfigurationTSProxy ret = new IRadioConfigurationTSProxy(NativeBindings.ISsiRadioConfigurationTSProxy_getRadioConfiguration(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setRadioConfiguration(IRadioConfigurationTSProxy radioConfiguration) {
    // Only the pointer is passed; this method does not change radioConfiguration's ownership flag,
    // which still decides whether that wrapper's Dispose deletes the object.
    NativeBindings.ISsiRadioConfigurationTSProxy_setRadioConfiguration(swigCPtr, IRadioConfigurationTSProxy.GetCPtr(radioConfiguration));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiRadioConfigurationTSProxy getSsiRadioConfiguration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiRadioConfigurationTSProxy_getSsiRadioConfiguration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Null means iObj lacks this interface; the wrapper is non-owning.
    ISsiRadioConfigurationTSProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiRadioConfigurationTSProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
