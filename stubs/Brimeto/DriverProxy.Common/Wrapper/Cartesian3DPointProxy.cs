// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public class Cartesian3DPointProxy : I3DPointProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  public Cartesian3DPointProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(BrimetoSsiCommonPINVOKE.Cartesian3DPointProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(Cartesian3DPointProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~Cartesian3DPointProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_Cartesian3DPointProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public virtual double getX() {
    double ret = BrimetoSsiCommonPINVOKE.Cartesian3DPointProxy_getX(swigCPtr);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getY() {
    double ret = BrimetoSsiCommonPINVOKE.Cartesian3DPointProxy_getY(swigCPtr);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual double getZ() {
    double ret = BrimetoSsiCommonPINVOKE.Cartesian3DPointProxy_getZ(swigCPtr);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
