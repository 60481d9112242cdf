/*
 * Wraps a native target-mode search parameter whose single value crosses to native code as an int
 * and appears in C# as TargetModeProxy. Each call forwards this wrapper's pointer, then throws any
 * exception native code left pending. Ownership and disposal follow the shared base flag, so the
 * native object is deleted at most once.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchParameterTargetModeProxy : ISearchParameterProxy {
	private HandleRef swigCPtr;

	/// <summary>
	/// The base keeps the upcast pointer and the ownership flag, while this field keeps the
	/// original pointer used by getTargetMode and setTargetMode.
	/// </summary>
	internal ISearchParameterTargetModeProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISearchParameterTargetModeProxy_SWIGUpcast(cPtr), cMemoryOwn) {
		swigCPtr = new HandleRef(this, cPtr);
	}

	internal static HandleRef GetCPtr(ISearchParameterTargetModeProxy obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

  ~ISearchParameterTargetModeProxy() {
    Dispose();
  }

  /// <summary>
  /// Clears the shared flag after deleting, so base.Dispose sees it false and does not delete
  /// again.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchParameterTargetModeProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
    return obj is ISearchParameterTargetModeProxy && (((ISearchParameterTargetModeProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode()
  {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual TargetModeProxy getTargetMode() {
    // Casting the native int does not validate it against the TargetModeProxy members.
    TargetModeProxy ret = (TargetModeProxy)NativeBindings.ISearchParameterTargetModeProxy_getTargetMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setTargetMode(TargetModeProxy targetMode) {
    // The mode is sent as its underlying int value.
    NativeBindings.ISearchParameterTargetModeProxy_setTargetMode(swigCPtr, (int)targetMode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
