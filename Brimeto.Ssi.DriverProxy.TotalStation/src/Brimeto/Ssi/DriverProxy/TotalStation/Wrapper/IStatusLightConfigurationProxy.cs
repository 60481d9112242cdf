/*
 * Wraps a native status light configuration object, held as a pointer in a HandleRef, and forwards
 * each light-type, state and brightness accessor to a matching NativeBindings entry point. After
 * each accessor's native call the wrapper checks NativeBindings.ExceptionState and rethrows any
 * pending exception, so native errors surface as managed exceptions at the call site. The native
 * object is deleted only when this wrapper owns it, through Dispose or the finalizer, and at most
 * once because the owner flag is cleared before deleting.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IStatusLightConfigurationProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; cleared on disposal so a second Dispose
  /// cannot delete it again.
  /// </summary>
  protected bool swigCMemOwn;

  internal IStatusLightConfigurationProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IStatusLightConfigurationProxy obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
    // call failing here with a NullReferenceException.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IStatusLightConfigurationProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    // Locking serializes concurrent Dispose calls so the ownership check, delete and pointer reset
    // happen as one step.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IStatusLightConfigurationProxy(swigCPtr);
        }
        // The pointer is zeroed even for a non-owning wrapper, so later Dispose calls skip this
        // block and later accessor calls pass a zero pointer.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IStatusLightConfigurationProxy) {
      // Equality compares native addresses, so two wrappers around the same native object are
      // equal whatever their ownership flags.
      return ((IStatusLightConfigurationProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    // The 64-bit address is truncated to 32 bits, e.g. 0x100000010 hashes to 0x10; equal addresses
    // still give equal hashes, matching Equals.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual StatusLightTypeProxy getLightType() {
    // The native int is cast to the enum without a range check, so an unnamed value passes through
    // unchanged.
    StatusLightTypeProxy ret = (StatusLightTypeProxy)NativeBindings.IStatusLightConfigurationProxy_getLightType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual StatusLightStateVector listSupportedStatusLightStates() {
    // The vector wrapper is built before the pending-exception check, so on a native failure it is
    // discarded and the exception is thrown instead.
    StatusLightStateVector ret = new StatusLightStateVector(NativeBindings.IStatusLightConfigurationProxy_listSupportedStatusLightStates(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(StatusLightStateProxy state) {
    // The enum crosses to native code as its int value.
    bool ret = NativeBindings.IStatusLightConfigurationProxy_isSupported(swigCPtr, (int)state);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual StatusLightStateProxy getLightState() {
    StatusLightStateProxy ret = (StatusLightStateProxy)NativeBindings.IStatusLightConfigurationProxy_getLightState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setLightState(StatusLightStateProxy state) {
    NativeBindings.IStatusLightConfigurationProxy_setLightState(swigCPtr, (int)state);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual int getBrightness() {
    int ret = NativeBindings.IStatusLightConfigurationProxy_getBrightness(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setBrightness(int value) {
    // No range check happens here; only an error reported by native code is rethrown on the next
    // line.
    NativeBindings.IStatusLightConfigurationProxy_setBrightness(swigCPtr, value);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
