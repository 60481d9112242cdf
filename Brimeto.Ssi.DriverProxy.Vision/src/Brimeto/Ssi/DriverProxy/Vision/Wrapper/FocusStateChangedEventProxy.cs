/*
 * Wraps a native focus-state-changed event that carries one focus state, set at construction and
 * read back with getState. Ownership follows the internal constructor's flag. Equals and
 * GetHashCode use the native pointer rather than the managed reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

public class FocusStateChangedEventProxy : IDisposable {
  internal FocusStateChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef GetHandle(FocusStateChangedEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  ~FocusStateChangedEventProxy() { Dispose(); }
  /// <summary>
  /// Clearing ownership before the delete and zeroing the handle after it make a repeat call,
  /// including the finalizer's, do nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn) {
          swigCMemOwn = false;
                VisionNative.CSharp_delete_FocusStateChangedEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
  public override bool Equals(object obj) {
    // Wrappers around the same native pointer compare equal. Once disposed, every instance has a
    // zero handle, so disposed instances equal each other.
    return (obj is FocusStateChangedEventProxy) && (swigCPtr.Handle == ((FocusStateChangedEventProxy)obj).swigCPtr.Handle);     
  }

  public override int GetHashCode() {
    // The cast keeps only the low 32 bits of the pointer value, so distinct pointers can share a
    // hash code.
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The enum crosses to native code as its int value, and this public constructor always takes
  /// ownership.
  /// </summary>
  public FocusStateChangedEventProxy(FocusStateProxy state) : this(VisionNative.CSharp_new_FocusStateChangedEventProxy((int)state), true) {
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public FocusStateProxy getState() {
    // The native int comes back cast straight to the enum, with no range check.
    FocusStateProxy ret = (FocusStateProxy)VisionNative.CSharp_FocusStateChangedEventProxy_getState(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
