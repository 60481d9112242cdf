/*
 * Wraps a native search-mode parameter whose single value is exchanged with native code as an int
 * and seen in C# as SearchModeProxy. Calls forward this wrapper's pointer and surface pending
 * native exceptions as thrown exceptions. Disposal deletes the native object only when the shared
 * ownership flag is set.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchParameterModeProxy : ISearchParameterProxy {
	private HandleRef swigCPtr;

	internal ISearchParameterModeProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISearchParameterModeProxy_SWIGUpcast(cPtr), cMemoryOwn) {
		swigCPtr = new HandleRef(this, cPtr);
	}

	internal static HandleRef GetCPtr(ISearchParameterModeProxy obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

  ~ISearchParameterModeProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchParameterModeProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
    return obj is ISearchParameterModeProxy && (((ISearchParameterModeProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode()
  {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual SearchModeProxy getSearchMode() {
    // The cast from int does not check the value, so an integer with no matching SearchModeProxy
    // member still comes back as an enum value.
    SearchModeProxy ret = (SearchModeProxy)NativeBindings.ISearchParameterModeProxy_getSearchMode(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setSearchMode(SearchModeProxy searchMode) {
    // The enum travels to native code as its underlying int; any pending exception is thrown after
    // the call returns.
    NativeBindings.ISearchParameterModeProxy_setSearchMode(swigCPtr, (int)searchMode);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
