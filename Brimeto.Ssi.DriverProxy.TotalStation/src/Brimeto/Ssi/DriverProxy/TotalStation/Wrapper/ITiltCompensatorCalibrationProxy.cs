/*
 * Wraps a native tilt compensator calibration object in a managed proxy that derives from the
 * calibration container proxy. The constructor gives the base an upcast pointer from
 * NativeBindings and keeps the original pointer in swigCPtr. Each layer tracks ownership with its
 * own flag, so each deletes only what it owns. getTiltCompensatorCalibration asks native code to
 * convert a container to this type and wraps the result without taking ownership. After each
 * native call, any exception pending in NativeBindings.ExceptionState is rethrown.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ITiltCompensatorCalibrationProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  internal ITiltCompensatorCalibrationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITiltCompensatorCalibrationProxy_SWIGSmartPtrUpcast(cPtr), cMemoryOwn) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCalibrationHandle(ITiltCompensatorCalibrationProxy obj) {
    // A null proxy maps to a zero handle, so callers can pass null through to native code.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITiltCompensatorCalibrationProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // Clearing the flag before deleting means a second Dispose, such as the finalizer's, leaves
      // native memory alone.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwnDerived) {
        swigCMemOwnDerived = false;
        NativeBindings.delete_ITiltCompensatorCalibrationProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITiltCompensatorCalibrationProxy) {
      ITiltCompensatorCalibrationProxy ilsObj = (ITiltCompensatorCalibrationProxy)obj;
      equal = (ilsObj.swigCPtr.Handle == this.swigCPtr.Handle);
    }
    return equal;
  }

  public override int GetHashCode() {
    // Keeps the low 32 bits of the native address, so wrappers that are equal under Equals also
    // hash alike.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public static ITiltCompensatorCalibrationProxy getTiltCompensatorCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy iObj) {
    IntPtr cPtr = NativeBindings.ITiltCompensatorCalibrationProxy_getTiltCompensatorCalibration(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy.getCPtr(iObj));
    // A zero pointer gives null; otherwise the wrapper does not own the memory.
    ITiltCompensatorCalibrationProxy ret = (cPtr == IntPtr.Zero) ? null : new ITiltCompensatorCalibrationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
