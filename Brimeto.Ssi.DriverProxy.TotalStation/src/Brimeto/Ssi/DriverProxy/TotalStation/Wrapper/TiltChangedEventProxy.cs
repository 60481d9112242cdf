/*
 * Wraps a native tilt-changed event object, which carries a LevelTiltProxy, behind a disposable
 * handle. Construction, copying and tilt reads each call into NativeBindings and then rethrow any
 * exception the native side left pending. Equality and hashing follow the wrapped native address.
 * Dispose releases the native object only when this wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class TiltChangedEventProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when Dispose must delete the native object. It is cleared before the delete, so a second
  /// Dispose cannot delete the object twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal TiltChangedEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetTiltChangedHandle(TiltChangedEventProxy obj) {
    // A null proxy becomes a zero handle, so native code receives a null pointer instead of the
    // call failing on the .NET side.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TiltChangedEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TiltChangedEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(System.Object obj) {
    if (this == obj)
      return true;
    TiltChangedEventProxy p = obj as TiltChangedEventProxy;
    if (p == null)
      return false;
    // Compares native addresses, so separate wrappers around one native object are equal. After
    // Dispose the handle reads zero, so any two disposed wrappers also compare equal.
    return ((TiltChangedEventProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public TiltChangedEventProxy(LevelTiltProxy tilt) : this(NativeBindings.new_TiltChangedEventProxy__SWIG_0(LevelTiltProxy.GetCPtr(tilt)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public LevelTiltProxy getTilt() {
    // The returned wrapper is created as owner, so its own Dispose deletes the native tilt it
    // wraps.
    LevelTiltProxy ret = new LevelTiltProxy(NativeBindings.TiltChangedEventProxy_getTilt(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// A null copyMe reaches native code as a zero handle through GetTiltChangedHandle.
  /// </summary>
  public TiltChangedEventProxy(TiltChangedEventProxy copyMe) : this(NativeBindings.new_TiltChangedEventProxy__SWIG_1(TiltChangedEventProxy.GetTiltChangedHandle(copyMe)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
