namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Screen point with integer X and Y held in native memory; each property access crosses into
/// native code.
/// </summary>
public class PointProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal PointProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(PointProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PointProxy() {
    Dispose();
  }

  /// <summary>
  /// Ownership is cleared before the delete so a second Dispose or the finalizer cannot free the
  /// same point again.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_PointProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Two PointProxy objects are equal only when they wrap the same native pointer, not when their X
  /// and Y match.
  /// </summary>
  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is PointProxy) {
      equal = (((PointProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    }
    return equal;
  }

  public override int GetHashCode() {
    // On 64-bit the pointer is truncated to its low 32 bits, so distinct points can share a hash
    // code.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public PointProxy() : this(NativeBindings.new_PointProxy__SWIG_0(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Each native call may leave an error pending; it is turned into a thrown exception straight
  /// after the call.
  /// </summary>
  public PointProxy(int x, int y) : this(NativeBindings.new_PointProxy__SWIG_1(x, y), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public int X {
    set {
      NativeBindings.PointProxy_X_set(swigCPtr, value);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    } 
    get {
      int ret = NativeBindings.PointProxy_X_get(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    } 
  }

  public int Y {
    set {
      NativeBindings.PointProxy_Y_set(swigCPtr, value);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    } 
    get {
      int ret = NativeBindings.PointProxy_Y_get(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    } 
  }

}

}
