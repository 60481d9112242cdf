/*
 * Wraps a native knob-speed aiming parameter as a subclass of ITargetAimingParameterProxy, keeping
 * its own pointer to the derived native object while the base keeps the upcast pointer. Disposal
 * deletes the native object through the derived delete binding when owned, then calls base
 * Dispose, which finds the owner flag already cleared and only zeroes its own pointer. The knob
 * speed mode is read and written as an int-cast enum, rethrowing any pending native exception
 * after each call.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ITargetAimingParameterKnobSpeedProxy : ITargetAimingParameterProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer because the base part's native address may differ from
  /// the derived one; the ownership flag lives only in the base.
  /// </summary>
  internal ITargetAimingParameterKnobSpeedProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITargetAimingParameterKnobSpeedProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITargetAimingParameterKnobSpeedProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITargetAimingParameterKnobSpeedProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // This is the base's protected flag; clearing it here stops base.Dispose from deleting the
        // same native object a second time.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITargetAimingParameterKnobSpeedProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // Called inside the lock so the base pointer is also zeroed before the lock is released.
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITargetAimingParameterKnobSpeedProxy) {
      return ((ITargetAimingParameterKnobSpeedProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public override TargetAimingParameterTypeProxy getTargetAimingParameterType() {
    // Overrides the base query with the derived binding, using this wrapper's derived pointer.
    TargetAimingParameterTypeProxy ret = (TargetAimingParameterTypeProxy)NativeBindings.ITargetAimingParameterKnobSpeedProxy_getTargetAimingParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual KnobSpeedModeProxy getKnobSpeedMode() {
    KnobSpeedModeProxy ret = (KnobSpeedModeProxy)NativeBindings.ITargetAimingParameterKnobSpeedProxy_getKnobSpeedMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setKnobSpeedMode(KnobSpeedModeProxy mode) {
    // The mode enum is passed as its int value, unchecked on this side.
    NativeBindings.ITargetAimingParameterKnobSpeedProxy_setKnobSpeedMode(swigCPtr, (int)mode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
