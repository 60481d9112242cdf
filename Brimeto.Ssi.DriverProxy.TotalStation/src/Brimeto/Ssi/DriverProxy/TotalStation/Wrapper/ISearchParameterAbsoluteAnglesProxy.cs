/*
 * Wraps a native absolute-angles search parameter so managed code can read and write its
 * horizontal start angle, horizontal stop angle and vertical angle. Each accessor passes the held
 * native pointer to NativeBindings, then rethrows any exception the native call left pending. The
 * class keeps its own pointer, while the base class keeps the upcast pointer to the same native
 * object. Both share the base's ownership flag, which Dispose clears before the base runs, so the
 * native object is deleted at most once.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchParameterAbsoluteAnglesProxy : ISearchParameterProxy {
	private HandleRef swigCPtr;

	/// <summary>
	/// The base receives the pointer converted to its own native type, while this class stores the
	/// unconverted pointer for its own calls; whether the wrapper owns the native object is
	/// recorded only in the base's swigCMemOwn.
	/// </summary>
	internal ISearchParameterAbsoluteAnglesProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISearchParameterAbsoluteAnglesProxy_SWIGUpcast(cPtr), cMemoryOwn) {
		swigCPtr = new HandleRef(this, cPtr);
	}

	internal static HandleRef GetCPtr(ISearchParameterAbsoluteAnglesProxy obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

  ~ISearchParameterAbsoluteAnglesProxy() {
    Dispose();
  }

  /// <summary>
  /// A second call finds a zero handle and skips deletion. Setting swigCMemOwn to false before
  /// base.Dispose means the base only zeroes its own pointer instead of deleting the same object
  /// again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchParameterAbsoluteAnglesProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
    // Equality is by native address, so two wrapper instances around one native object compare
    // equal, and so do two disposed wrappers, whose handles are both zero.
    return obj is ISearchParameterAbsoluteAnglesProxy && (((ISearchParameterAbsoluteAnglesProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode()
  {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getHorizontalStartAngle() {
    // If the native side recorded an error during the read, the returned value is discarded and
    // the pending exception is thrown in its place.
    double ret = NativeBindings.ISearchParameterAbsoluteAnglesProxy_getHorizontalStartAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setHorizontalStartAngle(double horizontalStartAngle) {
    NativeBindings.ISearchParameterAbsoluteAnglesProxy_setHorizontalStartAngle(swigCPtr, horizontalStartAngle);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getHorizontalStopAngle() {
    double ret = NativeBindings.ISearchParameterAbsoluteAnglesProxy_getHorizontalStopAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setHorizontalStopAngle(double horizontalStopAngle) {
    NativeBindings.ISearchParameterAbsoluteAnglesProxy_setHorizontalStopAngle(swigCPtr, horizontalStopAngle);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual double getVerticalAngle() {
    double ret = NativeBindings.ISearchParameterAbsoluteAnglesProxy_getVerticalAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setVerticalAngle(double verticalAngle) {
    NativeBindings.ISearchParameterAbsoluteAnglesProxy_setVerticalAngle(swigCPtr, verticalAngle);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
