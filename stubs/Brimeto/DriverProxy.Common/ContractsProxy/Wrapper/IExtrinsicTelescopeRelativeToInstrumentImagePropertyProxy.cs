// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Contracts.CSWrapped, written from its callers in Brimeto.Ssi.DriverProxy.Vision; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.ContractsProxy.Wrapper {

public class IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoContractsProxyPINVOKE.delete_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public virtual double getPositionX() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionX(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getPositionY() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionY(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getPositionZ() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionZ(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getRotationX() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationX(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getRotationY() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationY(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getRotationZ() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationZ(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getTrunnion() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getTrunnion(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
