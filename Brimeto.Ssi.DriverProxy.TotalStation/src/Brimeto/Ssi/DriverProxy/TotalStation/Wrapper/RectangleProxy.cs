/*
 * Wraps a native rectangle behind a handle and exposes its X, Y, Width and Height as properties
 * that read and write through NativeBindings calls. After every native call the shared
 * NativeBindings.ExceptionState is checked, and any pending exception is taken and thrown at the
 * call site. Public constructors create the native object and mark this proxy as its owner. The
 * internal constructor attaches to an existing pointer, with or without ownership.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

public class RectangleProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this proxy must pass its pointer to NativeBindings.yh on Dispose. It is cleared
  /// before that call, so a second Dispose cannot repeat it.
  /// </summary>
  protected bool swigCMemOwn;

  internal RectangleProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(RectangleProxy obj) {
    // A null proxy maps to a zero handle, so callers can pass null through to native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RectangleProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock makes concurrent Dispose calls (including the finalizer's) run one at a time. Once
    // the handle is zeroed, every later call skips the native side.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.yh(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    bool equal;

    if (obj == null) return false;
    RectangleProxy other = obj as RectangleProxy;
    if (other == null) return false;
    // Equality compares the native pointers, not the four values. Two disposed proxies both hold
    // zero and so compare equal.
    equal = (other.swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    return equal;
  }

  public override int GetHashCode() {
    // Casting to int keeps only the low bits of a 64-bit address, but equal pointers still give
    // equal hashes, as Equals requires.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public RectangleProxy() : this(NativeBindings.xx(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public RectangleProxy(int x, int y, int width, int height) : this(NativeBindings.xy(x, y, width, height), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public int X {
    set {
      NativeBindings.xz(swigCPtr, value);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    } 
    get {
      int ret = NativeBindings.ya(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    } 
  }

  public int Y {
    set {
      NativeBindings.yb(swigCPtr, value);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    } 
    get {
      int ret = NativeBindings.yc(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    } 
  }

  public int Width {
    set {
      NativeBindings.yd(swigCPtr, value);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    } 
    get {
      int ret = NativeBindings.ye(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    } 
  }

  public int Height {
    set {
      NativeBindings.yf(swigCPtr, value);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    } 
    get {
      int ret = NativeBindings.yg(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    } 
  }

}

}
