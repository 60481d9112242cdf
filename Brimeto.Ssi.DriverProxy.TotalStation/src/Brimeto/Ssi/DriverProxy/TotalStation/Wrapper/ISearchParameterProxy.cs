/*
 * Base wrapper for native search parameter objects: it holds the native pointer and the ownership
 * flag that every subclass shares, reports the parameter type, and offers static converters to
 * each concrete parameter kind. The converters pass the base pointer to native code. They wrap a
 * non-zero result in a new non-owning subclass instance and return null for a zero result.
 * Disposing a wrapper deletes the native object only when swigCMemOwn is true, and then only once.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchParameterProxy : IDisposable {
  /// <summary>
  /// Shared with every subclass; true means disposing this wrapper deletes the native object.
  /// Subclass Dispose methods clear it before calling this Dispose.
  /// </summary>
  protected bool swigCMemOwn;
	private HandleRef swigCPtr;

	internal ISearchParameterProxy(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	}

	/// <summary>
	/// A null wrapper maps to a zero handle, so native calls receive a null pointer rather than a
	/// managed exception being raised here.
	/// </summary>
	internal static HandleRef GetCPtr(ISearchParameterProxy obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

  ~ISearchParameterProxy() {
    Dispose();
  }

  /// <summary>
  /// Subclasses call this last. By then their override has already cleared swigCMemOwn if it
  /// deleted the object, so this method only zeroes the base pointer.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchParameterProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj)
  {
    // Compares native addresses. A subclass instance can equal a plain base instance here when
    // both hold the same upcast address.
    return obj is ISearchParameterProxy && (((ISearchParameterProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode()
  {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual SearchParameterTypeProxy getSearchParameterType() {
    int ret = NativeBindings.ISearchParameterProxy_getSearchParameterType(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // The int is cast without validation; unknown values produce an enum value with no named
    // member.
    return (SearchParameterTypeProxy)ret;
  }

  /// <summary>
  /// Returns null when native code yields a zero pointer, which includes a null iObj, since GetCPtr
  /// passes a zero handle.
  /// </summary>
  public static ISearchParameterRelativeAnglesProxy getSearchParameterRelativeAngles(ISearchParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ISearchParameterProxy_getSearchParameterRelativeAngles(ISearchParameterProxy.GetCPtr(iObj));
    // The wrapper is created with cMemoryOwn false, so disposing or finalizing it never deletes
    // the native object.
    ISearchParameterRelativeAnglesProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterRelativeAnglesProxy(cPtr, false);
    // The exception check runs after the wrapper is built; if it throws, the non-owning wrapper is
    // simply dropped.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISearchParameterAbsoluteAnglesProxy getSearchParameterAbsoluteAngles(ISearchParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ISearchParameterProxy_getSearchParameterAbsoluteAngles(ISearchParameterProxy.GetCPtr(iObj));
    ISearchParameterAbsoluteAnglesProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterAbsoluteAnglesProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISearchParameterHorizontalAngleProxy getSearchParameterHorizontalAngle(ISearchParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ISearchParameterProxy_getSearchParameterHorizontalAngle(ISearchParameterProxy.GetCPtr(iObj));
    ISearchParameterHorizontalAngleProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterHorizontalAngleProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISearchParameterTargetModeProxy getSearchParameterTargetMode(ISearchParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ISearchParameterProxy_getSearchParameterTargetMode(ISearchParameterProxy.GetCPtr(iObj));
    ISearchParameterTargetModeProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterTargetModeProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISearchParameterModeProxy getSearchParameterMode(ISearchParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ISearchParameterProxy_getSearchParameterMode(ISearchParameterProxy.GetCPtr(iObj));
    ISearchParameterModeProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterModeProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISearchParameterViewProxy getSearchParameterView(ISearchParameterProxy iObj) {
    IntPtr cPtr = NativeBindings.ISearchParameterProxy_getSearchParameterView(ISearchParameterProxy.GetCPtr(iObj));
    ISearchParameterViewProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterViewProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
