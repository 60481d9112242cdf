// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Contracts.CSWrapped, written from its callers in Brimeto.Ssi.DriverProxy.Vision; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.ContractsProxy.Wrapper {

public class ICameraPropertyProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ICameraPropertyProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICameraPropertyProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICameraPropertyProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoContractsProxyPINVOKE.delete_ICameraPropertyProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public virtual double getPixelSize() {
    double ret = BrimetoContractsProxyPINVOKE.ICameraPropertyProxy_getPixelSize(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
