// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Contracts.CSWrapped, written from its callers in Brimeto.Ssi.DriverProxy.Vision; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.ContractsProxy.Wrapper {

public class IIntrinsicCroppingPropertyProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public IIntrinsicCroppingPropertyProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IIntrinsicCroppingPropertyProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IIntrinsicCroppingPropertyProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoContractsProxyPINVOKE.delete_IIntrinsicCroppingPropertyProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public virtual int getImageWidth() {
    int ret = BrimetoContractsProxyPINVOKE.IIntrinsicCroppingPropertyProxy_getImageWidth(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int getImageHeight() {
    int ret = BrimetoContractsProxyPINVOKE.IIntrinsicCroppingPropertyProxy_getImageHeight(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int getSourceColumnInPixel() {
    int ret = BrimetoContractsProxyPINVOKE.IIntrinsicCroppingPropertyProxy_getSourceColumnInPixel(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int getSourceRowInPixel() {
    int ret = BrimetoContractsProxyPINVOKE.IIntrinsicCroppingPropertyProxy_getSourceRowInPixel(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int getSourceWidthInPixel() {
    int ret = BrimetoContractsProxyPINVOKE.IIntrinsicCroppingPropertyProxy_getSourceWidthInPixel(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual int getSourceHeightInPixel() {
    int ret = BrimetoContractsProxyPINVOKE.IIntrinsicCroppingPropertyProxy_getSourceHeightInPixel(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
