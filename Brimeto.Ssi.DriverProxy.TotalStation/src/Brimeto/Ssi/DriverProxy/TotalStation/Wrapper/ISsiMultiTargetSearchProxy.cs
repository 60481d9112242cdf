/*
 * Wraps a native multi-target search interface so managed code can register state, observation and
 * progress listeners, query and create search parameters, and start or cancel a search. Instances
 * come from getSsiMultiTargetSearch, which asks the native side for this interface on a generic
 * ISsiInterfaceProxy and gives null when it is not offered. Each method passes swigCPtr to a
 * NativeBindings function and then rethrows any exception the native call left pending in
 * NativeBindings.ExceptionState. Parameters made by createParameter can be collected in a
 * SearchParameterVector and handed to search.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiMultiTargetSearchProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  /// <summary>
  /// Pointer to this interface itself; the base class receives the pointer produced by the upcast
  /// call, so the two values may differ. It becomes zero after Dispose.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// cMemoryOwn decides whether Dispose deletes the native object; the static getter passes false,
  /// so wrappers made there never delete it.
  /// </summary>
  internal ISsiMultiTargetSearchProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiMultiTargetSearchProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiMultiTargetSearchProxy obj) {
    // A null wrapper maps to a zero handle, so the native side receives a null pointer rather than
    // the caller hitting a NullReferenceException here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiMultiTargetSearchProxy() {
    // The finalizer reuses Dispose, so an owning wrapper that was never disposed still frees its
    // native object when collected.
    Dispose();
  }

  public override void Dispose() {
    // Locking on the instance serialises an explicit Dispose against the finalizer thread.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before deleting, and the handle is zeroed below, so a second
          // Dispose skips this block and cannot delete the same object twice.
          swigCMemOwn = false;
          NativeBindings.delete_ISsiMultiTargetSearchProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // base.Dispose runs on every call, including repeated ones after the handle is already zero.
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    if (obj == null || !(obj is ISsiMultiTargetSearchProxy)) return false;
    // Equality is by native address: two wrappers around the same native object are equal even if
    // only one of them owns it.
    return swigCPtr.Handle.ToInt64() == ((ISsiMultiTargetSearchProxy)obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode(){
    // In an unchecked context the cast keeps the low 32 bits: handle 0x100000010 hashes to 16, the
    // same as 0x10. Equal wrappers share a handle, so they share a hash.
    return (int)((Int64)swigCPtr.Handle);
  }

  public virtual void addSearchStateChangedListener(ISearchStateChangedListenerProxy listener) {
    NativeBindings.ISsiMultiTargetSearchProxy_addSearchStateChangedListener(swigCPtr, ISearchStateChangedListenerProxy.GetCPtr(listener));
    // Native errors are stored in ExceptionState instead of crossing the boundary; checking right
    // after the call turns them into a managed throw here.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeSearchStateChangedListener(ISearchStateChangedListenerProxy listener) {
    NativeBindings.ISsiMultiTargetSearchProxy_removeSearchStateChangedListener(swigCPtr, ISearchStateChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void addSearchObservationsListener(ISearchObservationsListenerProxy listener) {
    NativeBindings.ISsiMultiTargetSearchProxy_addSearchObservationsListener(swigCPtr, ISearchObservationsListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeSearchObservationsListener(ISearchObservationsListenerProxy listener) {
    NativeBindings.ISsiMultiTargetSearchProxy_removeSearchObservationsListener(swigCPtr, ISearchObservationsListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void addSearchProgressListener(ISearchProgressListenerProxy listener) {
    NativeBindings.ISsiMultiTargetSearchProxy_addSearchProgressListener(swigCPtr, ISearchProgressListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeSearchProgressListener(ISearchProgressListenerProxy listener) {
    NativeBindings.ISsiMultiTargetSearchProxy_removeSearchProgressListener(swigCPtr, ISearchProgressListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual SearchStateProxy getSearchState() {
    // The native number is cast to the enum without a range check, so an unknown value comes
    // through as an unnamed SearchStateProxy.
    SearchStateProxy ret = (SearchStateProxy)NativeBindings.ISsiMultiTargetSearchProxy_getSearchState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual SearchParameterTypeVector listSupportedSearchParameterTypes() {
    // The vector is created as owning, so disposing it frees the native list.
    SearchParameterTypeVector ret = new SearchParameterTypeVector(NativeBindings.ISsiMultiTargetSearchProxy_listSupportedSearchParameterTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isSearchParameterSupported(SearchParameterTypeProxy type) {
    bool ret = NativeBindings.ISsiMultiTargetSearchProxy_isSearchParameterSupported(swigCPtr, (int)type);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ISearchParameterProxy createParameter(SearchParameterTypeProxy parameterType) {
    IntPtr cPtr = NativeBindings.ISsiMultiTargetSearchProxy_createParameter(swigCPtr, (int)parameterType);
    // A zero pointer gives null; otherwise the wrapper owns the new native parameter and its
    // Dispose or finalizer deletes it.
    ISearchParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void search(SearchParameterVector parameter) {
    // Only the vector's handle is passed; this method leaves the vector and its ownership with the
    // caller.
    NativeBindings.ISsiMultiTargetSearchProxy_search(swigCPtr, SearchParameterVector.GetHandle(parameter));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void cancelSearch() {
    NativeBindings.ISsiMultiTargetSearchProxy_cancelSearch(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiMultiTargetSearchProxy getSsiMultiTargetSearch(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiMultiTargetSearchProxy_getSsiMultiTargetSearch(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Zero means iObj does not offer this interface. The wrapper is made with ownership false, so
    // disposing it leaves the native object in place.
    ISsiMultiTargetSearchProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiMultiTargetSearchProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
