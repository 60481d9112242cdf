/*
 * Wraps a native event object that carries one byte of search progress; it is created from a
 * percentage and read back through getSearchProgress. It holds a native handle and an ownership
 * flag, frees an owned native object once through Dispose or the finalizer, and rethrows any error
 * the native side leaves pending after a call. Equality and hashing depend on the native handle,
 * not on the stored progress.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

  public class SearchProgressEventProxy : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;
    
    internal SearchProgressEventProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }
    
    internal static HandleRef GetHandle(SearchProgressEventProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }
    
    ~SearchProgressEventProxy() {
      Dispose();
    }
    
    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            NativeBindings.delete_SearchProgressEventProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Two wrappers are equal only when they point at the same native object; events with equal
    /// percentages but separate native objects are unequal, while two disposed wrappers, whose
    /// handles are both zero, compare equal.
    /// </summary>
    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is SearchProgressEventProxy) {
        equal = (((SearchProgressEventProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      }
      return equal;
    }

    public override int GetHashCode() {
      // Truncates the pointer to int; this stays consistent with Equals, because equal handles
      // give equal hashes.
      return (int)swigCPtr.Handle.ToInt64();
    }

    /// <summary>
    /// The byte type bounds percentage to 0-255; no check against 100 is made here, and the native
    /// constructor result is owned by this wrapper.
    /// </summary>
    public SearchProgressEventProxy(byte percentage) : this(NativeBindings.new_SearchProgressEventProxy(percentage), true) {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public byte getSearchProgress() {
      byte ret = NativeBindings.SearchProgressEventProxy_getSearchProgress(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

  }
}
