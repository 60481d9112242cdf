/*
 * Base wrapper for native target aiming parameters, holding the native pointer and the ownership
 * flag that derived wrappers clear through the protected field. Its static helpers turn a general
 * parameter into a specific wrapper by asking native code for the matching derived pointer; a zero
 * result yields null, so callers can test which specific kind they have.
 * getTargetAimingParameterType is virtual and the derived wrappers override it with their own
 * bindings.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ITargetAimingParameterProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Protected so derived Dispose methods can clear it before calling this Dispose, avoiding a
  /// double delete.
  /// </summary>
  protected bool swigCMemOwn;

  internal ITargetAimingParameterProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITargetAimingParameterProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITargetAimingParameterProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          // For a derived wrapper this runs only if the derived Dispose left the flag set, which
          // the shown subclasses never do.
          NativeBindings.delete_ITargetAimingParameterProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITargetAimingParameterProxy) {
      return ((ITargetAimingParameterProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual TargetAimingParameterTypeProxy getTargetAimingParameterType() {
    TargetAimingParameterTypeProxy ret = (TargetAimingParameterTypeProxy)NativeBindings.ITargetAimingParameterProxy_getTargetAimingParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITargetAimingParameterLostTargetFollowTimeProxy getTargetAimingParameterLostTargetFollowTime(ITargetAimingParameterProxy iObj) {
    // GetCPtr turns a null iObj into a zero pointer, so the native lookup receives a null pointer
    // rather than failing here.
    IntPtr cPtr = NativeBindings.ITargetAimingParameterProxy_getTargetAimingParameterLostTargetFollowTime(ITargetAimingParameterProxy.GetCPtr(iObj));
    // Built with ownership false, so disposing the returned wrapper never deletes the native
    // object it points at.
    ITargetAimingParameterLostTargetFollowTimeProxy ret = (cPtr == IntPtr.Zero) ? null : new ITargetAimingParameterLostTargetFollowTimeProxy(cPtr, false);
    // A pending exception takes precedence over the returned wrapper, which is then discarded.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITargetAimingParameterKnobSpeedProxy getTargetAimingParameterKnobSpeed(ITargetAimingParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ITargetAimingParameterProxy_getTargetAimingParameterKnobSpeed(ITargetAimingParameterProxy.GetCPtr(iObj));
    // Same pattern: a zero pointer from native code gives null, otherwise a non-owning knob-speed
    // wrapper.
    ITargetAimingParameterKnobSpeedProxy ret = (cPtr == IntPtr.Zero) ? null : new ITargetAimingParameterKnobSpeedProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
