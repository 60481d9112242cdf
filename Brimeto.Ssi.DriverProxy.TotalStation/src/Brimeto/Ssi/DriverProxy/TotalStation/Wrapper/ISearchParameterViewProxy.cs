/*
 * Wraps a native search-parameter-view object and exposes its search view as a SearchViewProxy
 * value. The constructor hands the upcast native pointer to ISearchParameterProxy and keeps the
 * view's own pointer here, so both layers address the same native object. After each native call,
 * NativeBindings.ExceptionState is checked, and an error recorded during the call is rethrown as a
 * managed exception.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchParameterViewProxy : ISearchParameterProxy {
  private HandleRef swigCPtr;

  internal ISearchParameterViewProxy(nint cPtr, bool cMemoryOwn) : base(NativeBindings.ISearchParameterView_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ISearchParameterViewProxy obj) {
    // A null wrapper maps to a zero handle, so native code receives a null pointer and no
    // exception is thrown here.
    int num = (obj != null ? 0 : 1);
    if (num != 0) {
       return new HandleRef(null, IntPtr.Zero);
    };
    return obj.swigCPtr;
  }

  ~ISearchParameterViewProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          // The ownership flag is cleared before the delete, so later Dispose calls on this layer
          // cannot delete the native object again.
          NativeBindings.delete_ISearchParameterView(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool b;
    if (this == obj)
      b = true;
    else if(obj as ISearchParameterViewProxy == null)
      b = false;
    else
      b = (((ISearchParameterViewProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return b;
  }

  public override int GetHashCode() {
    // The native address is truncated to int, which keeps it consistent with Equals, since Equals
    // also compares addresses.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual SearchViewProxy getSearchView() {
    int num = NativeBindings.ISearchParameterView_getSearchView(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (SearchViewProxy)num;
  }

  public virtual void setSearchView(SearchViewProxy searchView) {
    NativeBindings.ISearchParameterView_setSearchView(swigCPtr, (int)searchView);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }
}

}
