/*
 * Wraps a native horizontal-angle search parameter, exposing a settable horizontal angle and
 * read-only minimum and maximum bounds. Every call forwards this wrapper's native pointer to
 * NativeBindings and then throws any pending native exception. Construction, disposal and
 * ownership follow the same pattern as the other subclasses: the base holds the upcast pointer and
 * the ownership flag.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchParameterHorizontalAngleProxy : ISearchParameterProxy {
	private HandleRef swigCPtr;

	/// <summary>
	/// The base stores the upcast pointer and the ownership flag; this class keeps the original
	/// pointer used by its own native calls.
	/// </summary>
	internal ISearchParameterHorizontalAngleProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISearchParameterHorizontalAngleProxy_SWIGUpcast(cPtr), cMemoryOwn) {
		swigCPtr = new HandleRef(this, cPtr);
	}

	internal static HandleRef GetCPtr(ISearchParameterHorizontalAngleProxy obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

  ~ISearchParameterHorizontalAngleProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes through this type's native deleter only while the flag is still set, then clears it so
  /// base.Dispose does not delete a second time.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchParameterHorizontalAngleProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
    return obj is ISearchParameterHorizontalAngleProxy && (((ISearchParameterHorizontalAngleProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode()
  {
    // Keeps only the low 32 bits of the address. For example, 0x100000010 becomes 16, so different
    // objects can share a hash code, but equal wrappers always hash alike.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getHorizontalAngle() {
    double ret = NativeBindings.ISearchParameterHorizontalAngleProxy_getHorizontalAngle(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setHorizontalAngle(double horizontalAngle) {
    NativeBindings.ISearchParameterHorizontalAngleProxy_setHorizontalAngle(swigCPtr, horizontalAngle);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The class has no setters for the minimum and maximum, so these bounds can only be read here.
  /// </summary>
  public virtual double getHorizontalAngleMinimum() {
    double ret = NativeBindings.ISearchParameterHorizontalAngleProxy_getHorizontalAngleMinimum(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getHorizontalAngleMaximum() {
    double ret = NativeBindings.ISearchParameterHorizontalAngleProxy_getHorizontalAngleMaximum(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
