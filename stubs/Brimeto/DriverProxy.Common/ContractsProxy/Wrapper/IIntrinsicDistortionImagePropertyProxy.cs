// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Contracts.CSWrapped, written from its callers in Brimeto.Ssi.DriverProxy.Vision; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.ContractsProxy.Wrapper {

public class IIntrinsicDistortionImagePropertyProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public IIntrinsicDistortionImagePropertyProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IIntrinsicDistortionImagePropertyProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IIntrinsicDistortionImagePropertyProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoContractsProxyPINVOKE.delete_IIntrinsicDistortionImagePropertyProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public virtual LensTypeProxy getLens() {
    LensTypeProxy ret = (LensTypeProxy)BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getLens(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getAngularMagnification() {
    double ret = BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getAngularMagnification(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getSymmetric2() {
    double ret = BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getSymmetric2(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getSymmetric4() {
    double ret = BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getSymmetric4(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getSymmetric6() {
    double ret = BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getSymmetric6(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getSymmetric8() {
    double ret = BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getSymmetric8(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getAsymmetricRow() {
    double ret = BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getAsymmetricRow(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getAsymmetricCol() {
    double ret = BrimetoContractsProxyPINVOKE.IIntrinsicDistortionImagePropertyProxy_getAsymmetricCol(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
