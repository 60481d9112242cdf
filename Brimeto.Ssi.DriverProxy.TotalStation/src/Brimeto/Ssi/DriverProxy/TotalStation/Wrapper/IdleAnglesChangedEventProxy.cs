/*
 * Wraps a native event that carries spherical angles. It can be created from managed code, in
 * which case it owns the native event, or wrapped around an existing pointer. It has no base
 * wrapper, so its Dispose alone decides whether the native event is deleted.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IdleAnglesChangedEventProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for wrappers that created or were given ownership of the native event. Dispose
  /// clears it so the event is deleted at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal IdleAnglesChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IdleAnglesChangedEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IdleAnglesChangedEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IdleAnglesChangedEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal = false;
    if (obj is IdleAnglesChangedEventProxy)
      equal = (((IdleAnglesChangedEventProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The chained constructor stores the new native pointer as owned before this body checks for a
  /// pending native exception.
  /// </summary>
  public IdleAnglesChangedEventProxy(Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy angles) : this(NativeBindings.new_IdleAnglesChangedEventProxy(Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy.getCPtr(angles)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy getAngles() {
    // The angles wrapper is created with ownership false, so disposing it never deletes the native
    // angles.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = new Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy(NativeBindings.IdleAnglesChangedEventProxy_getAngles(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
