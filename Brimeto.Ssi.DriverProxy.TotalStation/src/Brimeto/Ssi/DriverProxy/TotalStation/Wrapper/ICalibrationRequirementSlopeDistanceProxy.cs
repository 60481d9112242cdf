/*
 * Wraps a native calibration requirement that gives a minimum and maximum slope distance. The
 * wrapper keeps its own native pointer and passes an upcast pointer to the shared requirement base
 * class. Dispose releases the derived pointer first and then the base. The static getter turns a
 * general requirement into this type, or returns null if the native side reports no match.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
public class ICalibrationRequirementSlopeDistanceProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationRequirementProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Tracks ownership of the derived pointer separately from the base class's own flag.
  /// </summary>
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives the upcast pointer and the same ownership flag, so both levels release their
  /// pointer when owned.
  /// </summary>
  internal ICalibrationRequirementSlopeDistanceProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ICalibrationRequirementSlopeDistanceProxy_SWIGSmartPtrUpcast(cPtr), cMemoryOwn) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }
	
  internal static System.Runtime.InteropServices.HandleRef GetHandleRef(ICalibrationRequirementSlopeDistanceProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICalibrationRequirementSlopeDistanceProxy() {
    Dispose();
  }

  /// <summary>
  /// The derived pointer is deleted and zeroed before base.Dispose runs, and a second call skips
  /// the delete because the handle is already zero.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          NativeBindings.delete_ICalibrationRequirementSlopeDistanceProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Equal only to another slope-distance wrapper over the same native address.
  /// </summary>
  public override bool Equals(object obj) {
    if (obj is ICalibrationRequirementSlopeDistanceProxy) {
      bool equal = (((ICalibrationRequirementSlopeDistanceProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
      return (equal);
    }
    else {
      return false;
    }
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Both getters return the native value directly and rethrow any exception the native side left
  /// pending.
  /// </summary>
  public virtual double getSlopeDistanceMin() {
    double ret = NativeBindings.ICalibrationRequirementSlopeDistanceProxy_getSlopeDistanceMin(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getSlopeDistanceMax() {
    double ret = NativeBindings.ICalibrationRequirementSlopeDistanceProxy_getSlopeDistanceMax(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// A zero result means the requirement is not a slope-distance one and gives null; a match is
  /// wrapped without ownership, so disposing it never deletes the native object.
  /// </summary>
  public static ICalibrationRequirementSlopeDistanceProxy getCalibrationRequirementSlopeDistance(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationRequirementProxy iObj) {
    IntPtr cPtr = NativeBindings.getCalibrationRequirementSlopeDistance(Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationRequirementProxy.getCPtr(iObj));
    ICalibrationRequirementSlopeDistanceProxy ret = (cPtr == IntPtr.Zero) ? null : new ICalibrationRequirementSlopeDistanceProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
