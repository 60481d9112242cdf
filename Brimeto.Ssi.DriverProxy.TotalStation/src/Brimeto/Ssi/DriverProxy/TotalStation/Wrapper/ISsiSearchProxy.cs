/*
 * Wraps a native search interface in a managed object: each method passes the stored native
 * pointer to a NativeBindings entry point, then rethrows any exception the native side left
 * pending in NativeBindings.ExceptionState. A caller can get an instance from another interface
 * wrapper with getSsiSearch, check which parameter types are supported, build a parameter with
 * createParameter, and pass it to search. Progress is read through getSearchState or registered
 * listeners, and cancelSearch stops the search. Dispose frees the native object only when the
 * wrapper owns it, and wrappers returned by getSsiSearch do not own it.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	public class ISsiSearchProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  /// <summary>
  /// Pointer to the native object as the search interface; the base class keeps its own upcast
  /// copy, and this one is reset to zero on Dispose.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted to the base interface type, while this class stores
  /// the unconverted one, so both address the same native object; cMemoryOwn decides whether
  /// Dispose deletes it.
  /// </summary>
  internal ISsiSearchProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiSearchProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, so native calls receive a null pointer instead of the
  /// method failing on null.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef GetSearchHandle(ISsiSearchProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~ISsiSearchProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // Once the handle is zeroed, a later Dispose or the finalizer skips the delete, so the
      // native object is freed at most once.
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        // Only owning wrappers, such as those from createParameter, delete the native object;
        // borrowed ones just drop their pointer.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiSearchProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    // Equality is by native address, so two wrappers around the same native object are equal
    // whichever of them owns it.
    return (obj is ISsiSearchProxy) && ((ISsiSearchProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    // The 64-bit address is cut to its low 32 bits, so 0x100000010 hashes to 16, the same as 0x10.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void addSearchStateChangedListener(ISearchStateChangedListenerProxy listener) {
    // After each native call the pending-exception check turns a failure recorded on the native
    // side into a managed throw.
    NativeBindings.ISsiSearchProxy_addSearchStateChangedListener__SWIG_0(swigCPtr, ISearchStateChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeSearchStateChangedListener(ISearchStateChangedListenerProxy listener) {
    NativeBindings.ISsiSearchProxy_removeSearchStateChangedListener__SWIG_0(swigCPtr, ISearchStateChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual SearchStateProxy getSearchState() {
    // The native state arrives as an int and is cast to SearchStateProxy without validation, so an
    // unknown value stays a bare number.
    int ret = NativeBindings.ISsiSearchProxy_getSearchState(swigCPtr);
        if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
return (SearchStateProxy)ret; }

  public virtual SearchParameterTypeVector listSupportedParameterTypes() {
    // The vector wrapper owns the native list (true), so disposing it frees that list.
    SearchParameterTypeVector ret = new SearchParameterTypeVector(NativeBindings.ISsiSearchProxy_listSupportedParameterTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isParameterSupported(SearchParameterTypeProxy searchParameterType) {
    bool ret = NativeBindings.ISsiSearchProxy_isParameterSupported__SWIG_0(swigCPtr, (int)searchParameterType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ISearchParameterProxy createParameter(SearchParameterTypeProxy searchParameterType) {
    global::System.IntPtr cPtr = NativeBindings.ISsiSearchProxy_createParameter(swigCPtr, (int)searchParameterType);
    // A zero pointer gives null; otherwise the caller gets an owning wrapper and must dispose it.
    ISearchParameterProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISearchParameterProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTargetSupported(ITargetProxy target) {
    bool ret = NativeBindings.ISsiSearchProxy_isTargetSupported__SWIG_0(swigCPtr, ITargetProxy.GetHandle(target));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void search(ISearchParameterProxy searchParameter) {
    NativeBindings.ISsiSearchProxy_search(swigCPtr, ISearchParameterProxy.GetCPtr(searchParameter));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void cancelSearch() {
    NativeBindings.ISsiSearchProxy_cancelSearch(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiSearchProxy getSsiSearch(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiSearchProxy_getSsiSearch(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Built with cMemoryOwn false, so disposing the result leaves the native object alive; null
    // means the native side returned no pointer.
    ISsiSearchProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiSearchProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }
}
}
