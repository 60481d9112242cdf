// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Contracts.CSWrapped, written from its callers in Brimeto.Ssi.DriverProxy.Vision; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.ContractsProxy.Wrapper {

public class IExtrinsicCameraRelativeToTelescopeImagePropertyProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public IExtrinsicCameraRelativeToTelescopeImagePropertyProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IExtrinsicCameraRelativeToTelescopeImagePropertyProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IExtrinsicCameraRelativeToTelescopeImagePropertyProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoContractsProxyPINVOKE.delete_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public virtual double getCameraPositionX() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionX(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getCameraPositionY() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionY(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getCameraPositionZ() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionZ(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getCameraRotationX() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationX(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getCameraRotationY() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationY(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getCameraRotationZ() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationZ(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getHorizontalTrackerOffset() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getHorizontalTrackerOffset(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getVerticalTrackerOffset() {
    double ret = BrimetoContractsProxyPINVOKE.IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getVerticalTrackerOffset(swigCPtr);
    if (BrimetoContractsProxyPINVOKE.SWIGPendingException.Pending) throw BrimetoContractsProxyPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
