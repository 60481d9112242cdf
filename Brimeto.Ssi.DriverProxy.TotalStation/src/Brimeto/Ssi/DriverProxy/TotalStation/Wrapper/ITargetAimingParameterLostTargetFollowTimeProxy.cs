/*
 * Wraps a native lost-target follow time aiming parameter as a subclass of
 * ITargetAimingParameterProxy, holding the derived pointer while the base holds the upcast one.
 * Dispose deletes through the derived binding if owned, clears the shared ownership flag, and then
 * lets base Dispose zero the base pointer without deleting again. The follow time is read and
 * written as a double, with any pending native exception rethrown after each call.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ITargetAimingParameterLostTargetFollowTimeProxy : ITargetAimingParameterProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The upcast pointer goes to the base, while this class keeps the derived address for its own
  /// bindings.
  /// </summary>
  internal ITargetAimingParameterLostTargetFollowTimeProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITargetAimingParameterLostTargetFollowTimeProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITargetAimingParameterLostTargetFollowTimeProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITargetAimingParameterLostTargetFollowTimeProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Clearing the base's flag here is what prevents a second delete when base.Dispose runs
        // below.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITargetAimingParameterLostTargetFollowTimeProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITargetAimingParameterLostTargetFollowTimeProxy) {
      // Compares the derived pointers, not the base pointers held by ITargetAimingParameterProxy.
      return ((ITargetAimingParameterLostTargetFollowTimeProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public override TargetAimingParameterTypeProxy getTargetAimingParameterType() {
    TargetAimingParameterTypeProxy ret = (TargetAimingParameterTypeProxy)NativeBindings.ITargetAimingParameterLostTargetFollowTimeProxy_getTargetAimingParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getLostTargetFollowTime() {
    // The double is returned as native code gives it, with no unit conversion here.
    double ret = NativeBindings.ITargetAimingParameterLostTargetFollowTimeProxy_getLostTargetFollowTime(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setLostTargetFollowTime(double lostTargetFollowTime) {
    // The value is passed unchanged; validation, if any, is reported back only through the
    // pending-exception check.
    NativeBindings.ITargetAimingParameterLostTargetFollowTimeProxy_setLostTargetFollowTime(swigCPtr, lostTargetFollowTime);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
