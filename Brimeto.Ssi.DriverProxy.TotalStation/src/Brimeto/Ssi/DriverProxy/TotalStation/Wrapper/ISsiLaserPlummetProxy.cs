/*
 * Wraps a native laser plummet interface in a .NET object whose handle goes to every native call,
 * and exposes the plummet's brightness as a get and a set call. A proxy comes from a general
 * interface proxy through getSsiLaserPlummet and is released through Dispose or the finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using Brimeto.Ssi.DriverProxy.Common.Wrapper;

public class ISsiLaserPlummetProxy : ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class gets the upcast pointer and swigCPtr keeps the typed one, both for the same
  /// native object; cMemoryOwn decides whether Dispose deletes that object.
  /// </summary>
  internal ISsiLaserPlummetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiLaserPlummetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ISsiLaserPlummetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiLaserPlummetProxy() {
    Dispose();
  }

  public override void Dispose() {
    // Zeroing the handle turns any later Dispose, from code or the finalizer, into a no-op, so the
    // native object is deleted at most once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiLaserPlummetProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    return (obj is ISsiLaserPlummetProxy) && swigCPtr.Handle.ToInt64().Equals( ((ISsiLaserPlummetProxy)obj).swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual int getBrightness() {
    int ret = NativeBindings.ISsiLaserPlummetProxy_getBrightness(swigCPtr);
    // Native errors are stored in ExceptionState and are rethrown here once the native call has
    // returned.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setBrightness(int brightness) {
    NativeBindings.ISsiLaserPlummetProxy_setBrightness(swigCPtr, brightness);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiLaserPlummetProxy getSsiLaserPlummet(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiLaserPlummetProxy_getSsiLaserPlummet(ISsiInterfaceProxy.getCPtr(iObj));
    // A zero pointer means the object offers no laser plummet, which gives null; the proxy does
    // not own the native object, so disposing it never deletes it.
    ISsiLaserPlummetProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiLaserPlummetProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
