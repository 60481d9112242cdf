/*
 * Wraps a native relative-angles search parameter with settable horizontal and vertical angles and
 * read-only minimum and maximum bounds for each. Each method hands this wrapper's native pointer
 * to NativeBindings and turns any pending native exception into a thrown one. The base class holds
 * the upcast pointer and the ownership flag, and Dispose here deletes through this type's deleter
 * before letting the base zero its pointer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchParameterRelativeAnglesProxy : ISearchParameterProxy {
	private HandleRef swigCPtr;

	/// <summary>
	/// The upcast pointer goes to the base for its own calls, while this class keeps the original
	/// pointer; a cMemoryOwn of false, as passed by the base's static converters, makes both
	/// Dispose methods skip deletion.
	/// </summary>
	internal ISearchParameterRelativeAnglesProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISearchParameterRelativeAnglesProxy_SWIGUpcast(cPtr), cMemoryOwn) {
		swigCPtr = new HandleRef(this, cPtr);
	}

	internal static HandleRef GetCPtr(ISearchParameterRelativeAnglesProxy obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

  ~ISearchParameterRelativeAnglesProxy() {
    Dispose();
  }

  /// <summary>
  /// The lock on this object serializes an explicit Dispose with the finalizer path; once the
  /// handle is zero, later calls only suppress finalization and forward to the base.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchParameterRelativeAnglesProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
    // Equality by address also treats two disposed wrappers, both holding zero, as equal.
    return obj is ISearchParameterRelativeAnglesProxy && (((ISearchParameterRelativeAnglesProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode()
  {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getHorizontalAngle() {
    // The native value is returned unchanged; if an exception is pending, it is thrown and the
    // value is lost.
    double ret = NativeBindings.ISearchParameterRelativeAnglesProxy_getHorizontalAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setHorizontalAngle(double horizontalAngle) {
    NativeBindings.ISearchParameterRelativeAnglesProxy_setHorizontalAngle(swigCPtr, horizontalAngle);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getVerticalAngle() {
    double ret = NativeBindings.ISearchParameterRelativeAnglesProxy_getVerticalAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setVerticalAngle(double verticalAngle) {
    NativeBindings.ISearchParameterRelativeAnglesProxy_setVerticalAngle(swigCPtr, verticalAngle);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The four bound getters have no matching setters, so the limits are only read through this
  /// wrapper.
  /// </summary>
  public virtual double getVerticalAngleMinimum() {
    double ret = NativeBindings.ISearchParameterRelativeAnglesProxy_getVerticalAngleMinimum(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getVerticalAngleMaximum() {
    double ret = NativeBindings.ISearchParameterRelativeAnglesProxy_getVerticalAngleMaximum(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getHorizontalAngleMinimum() {
    double ret = NativeBindings.ISearchParameterRelativeAnglesProxy_getHorizontalAngleMinimum(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getHorizontalAngleMaximum() {
    double ret = NativeBindings.ISearchParameterRelativeAnglesProxy_getHorizontalAngleMaximum(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
