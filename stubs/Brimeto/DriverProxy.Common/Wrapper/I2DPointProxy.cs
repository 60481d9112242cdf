// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public class I2DPointProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public I2DPointProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(I2DPointProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~I2DPointProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_I2DPointProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public static ILuminanceProxy getLuminance(I3DPointProxy point) {
    global::System.IntPtr cPtr = BrimetoSsiCommonPINVOKE.I2DPointProxy_getLuminance(I3DPointProxy.getCPtr(point));
    ILuminanceProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ILuminanceProxy(cPtr, false);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static IColorProxy getColor(I3DPointProxy point) {
    global::System.IntPtr cPtr = BrimetoSsiCommonPINVOKE.I2DPointProxy_getColor(I3DPointProxy.getCPtr(point));
    IColorProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IColorProxy(cPtr, false);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
