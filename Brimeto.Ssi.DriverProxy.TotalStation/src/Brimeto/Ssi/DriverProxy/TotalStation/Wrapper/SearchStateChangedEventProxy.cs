/*
 * Wraps a native event object that reports a search state change, converting the SearchStateProxy
 * enum to and from int at the native boundary. Like the progress event wrapper, it keeps a native
 * handle with an ownership flag, deletes an owned native object once through Dispose or the
 * finalizer, and rethrows any error the native side leaves pending after a call. Two instances are
 * equal only when they wrap the same native object.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

  public class SearchStateChangedEventProxy : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    
    internal SearchStateChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    internal static HandleRef GetHandle(SearchStateChangedEventProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    ~SearchStateChangedEventProxy() {
      Dispose();
    }
    
    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            NativeBindings.delete_SearchStateChangedEventProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is SearchStateChangedEventProxy) {
        // Compares handles, so separately constructed events with the same state are unequal.
        equal = (((SearchStateChangedEventProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      }
      return equal;
    }

    public override int GetHashCode() {
      // Truncates the pointer to int, so wrappers that Equals treats as the same always hash
      // alike.
      return (int)swigCPtr.Handle.ToInt64();
    }

    /// <summary>
    /// The enum crosses to native code as its underlying int, and the new native object is owned by
    /// this wrapper.
    /// </summary>
    public SearchStateChangedEventProxy(SearchStateProxy searchState) : this(NativeBindings.new_SearchStateChangedEventProxy((int)searchState), true) {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public SearchStateProxy getSearchState() {
      int ret = NativeBindings.SearchStateChangedEventProxy_getSearchState(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      // Casting an int to an enum does not check that the value is defined, so a native state with
      // no matching member comes back as an unnamed SearchStateProxy value instead of throwing.
      return (SearchStateProxy)ret;
    }

  }
}
