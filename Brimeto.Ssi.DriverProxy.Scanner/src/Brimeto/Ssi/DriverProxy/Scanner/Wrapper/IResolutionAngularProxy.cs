/*
 * Wraps a native angular scan-resolution object and adds access to an interval and to minimum and
 * maximum resolutions, each expressed as spherical angles. Each getter wraps the returned native
 * pointer with ownership, so the returned wrapper deletes that object. The setter passes the
 * native pointer of the angles it is given. Every call ends with a check that rethrows any pending
 * native exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class IResolutionAngularProxy : IScanResolutionProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer, and this class keeps the derived one for its own native
  /// calls.
  /// </summary>
  internal IResolutionAngularProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpIResolutionAngularProxySWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IResolutionAngularProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IResolutionAngularProxy() {
    Dispose();
  }

  public override void Dispose() {
	lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerPInvoke.CSharpDeleteIResolutionAngularProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is IResolutionAngularProxy) && (swigCPtr.Handle == ((IResolutionAngularProxy)obj).swigCPtr.Handle);
  }

  public override int GetHashCode() {
    // In the default unchecked context only the low 32 bits of the address remain, so two distinct
    // addresses can share a hash; Equals still tells them apart.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy getIntervalInRadian() {
    // The owning wrapper is built before the exception check, so on a native error it is never
    // returned to the caller.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = new Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy(ScannerPInvoke.CSharpIResolutionAngularProxyGetIntervalInRadian(swigCPtr), true);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setIntervalInRadian(Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy intervalInRadian) {
    ScannerPInvoke.CSharpIResolutionAngularProxySetIntervalInRadian(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy.getCPtr(intervalInRadian)); 
	if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy getResolutionMin() {
    Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = new Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy(ScannerPInvoke.CSharpIResolutionAngularProxyGetResolutionMin(swigCPtr), true);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy getResolutionMax() {
    Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = new Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy(ScannerPInvoke.CSharpIResolutionAngularProxyGetResolutionMax(swigCPtr), true);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }
}

}
