// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public class ISensorProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ISensorProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(ISensorProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISensorProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_ISensorProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public virtual ISsiInterfaceProxy getInterface(SsiInterfaceTypeProxy interfaceType) {
    global::System.IntPtr cPtr = BrimetoSsiCommonPINVOKE.ISensorProxy_getInterface(swigCPtr, (int)interfaceType);
    ISsiInterfaceProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiInterfaceProxy(cPtr, false);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual bool isSupported(SsiInterfaceTypeProxy interfaceType) {
    bool ret = BrimetoSsiCommonPINVOKE.ISensorProxy_isSupported(swigCPtr, (int)interfaceType);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SsiInterfaceTypeVector listSupportedInterfaceTypes() {
    global::System.IntPtr cPtr = BrimetoSsiCommonPINVOKE.ISensorProxy_listSupportedInterfaceTypes(swigCPtr);
    SsiInterfaceTypeVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new SsiInterfaceTypeVector(cPtr, true);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SsiInterfaceTypeVector listLicensedInterfaceTypes() {
    global::System.IntPtr cPtr = BrimetoSsiCommonPINVOKE.ISensorProxy_listLicensedInterfaceTypes(swigCPtr);
    SsiInterfaceTypeVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new SsiInterfaceTypeVector(cPtr, true);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual ConnectionTypeVector listSupportedConnectionTypes() {
    global::System.IntPtr cPtr = BrimetoSsiCommonPINVOKE.ISensorProxy_listSupportedConnectionTypes(swigCPtr);
    ConnectionTypeVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new ConnectionTypeVector(cPtr, true);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void connect(int connectionType) {
    BrimetoSsiCommonPINVOKE.ISensorProxy_connect(swigCPtr, connectionType);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void cancelConnect() {
    BrimetoSsiCommonPINVOKE.ISensorProxy_cancelConnect(swigCPtr);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void disconnect() {
    BrimetoSsiCommonPINVOKE.ISensorProxy_disconnect(swigCPtr);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
