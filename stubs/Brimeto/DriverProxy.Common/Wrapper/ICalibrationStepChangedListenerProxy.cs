// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public class ICalibrationStepChangedListenerProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
  public delegate void SwigDelegateICalibrationStepChangedListenerProxy_0(global::System.IntPtr step);

  public ICalibrationStepChangedListenerProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICalibrationStepChangedListenerProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICalibrationStepChangedListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_ICalibrationStepChangedListenerProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>Makes a native listener whose callbacks reach this object's overrides.</summary>
  public ICalibrationStepChangedListenerProxy() : this(BrimetoSsiCommonPINVOKE.new_ICalibrationStepChangedListenerProxy(), true) {
    SwigDirectorConnect();
  }

  public virtual void calibrationStepChanged(ICalibrationStepProxy step) {
  }

  private void SwigDirectorConnect() {
    swigDelegate0 = new SwigDelegateICalibrationStepChangedListenerProxy_0(SwigDirectorcalibrationStepChanged);
    BrimetoSsiCommonPINVOKE.ICalibrationStepChangedListenerProxy_director_connect(swigCPtr, swigDelegate0);
  }

  private void SwigDirectorcalibrationStepChanged(global::System.IntPtr step) {
    calibrationStepChanged(new ICalibrationStepProxy(step, false));
  }

  private SwigDelegateICalibrationStepChangedListenerProxy_0 swigDelegate0;

}

}
