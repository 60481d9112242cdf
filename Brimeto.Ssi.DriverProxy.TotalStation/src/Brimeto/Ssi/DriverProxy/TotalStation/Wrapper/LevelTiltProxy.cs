/*
 * Wraps a native level-tilt value made of a tilt state and two doubles, trunnion and sighting,
 * each read and written through its own native getter and setter. Each call passes swigCPtr and
 * then rethrows any pending native exception before returning. Wrappers built by the public
 * constructors own their native object and delete it on Dispose or finalization, while the
 * internal constructor lets the caller decide ownership.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class LevelTiltProxy : IDisposable {
  protected bool swigCMemOwn;
  private HandleRef swigCPtr;

  internal LevelTiltProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(LevelTiltProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LevelTiltProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          // Only an owning wrapper deletes; a non-owning one just drops the pointer, leaving the
          // native object to its owner.
          NativeBindings.delete_LevelTiltProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool ret = false;
    LevelTiltProxy o = obj as LevelTiltProxy;
    if (o != null) {
       // Equality is by native address: two wrappers are equal when they hold the same pointer,
       // whatever their ownership, and two disposed wrappers both hold zero.
       ret = this.swigCPtr.Handle.ToInt64() == ((LevelTiltProxy)obj).swigCPtr.Handle.ToInt64();
    }

    return ret;
  }

  public override int GetHashCode() {
    // The unchecked cast keeps the low 32 bits of the address, so wrappers that are equal by
    // address also get equal hash codes.
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The enum crosses to native code as its int value, and the new native object is owned by this
  /// wrapper.
  /// </summary>
  public LevelTiltProxy(TiltStateProxy state, double trunnion, double sighting) : this(NativeBindings.new_LevelTiltProxy__SWIG_0((int)state, trunnion, sighting), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TiltStateProxy getTiltState() {
    int ret = NativeBindings.LevelTiltProxy_getTiltState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (TiltStateProxy)ret;
  }

  public void setTiltState(TiltStateProxy tiltState) {
    // The native object is changed in place, so every wrapper holding this same pointer sees the
    // new value.
    NativeBindings.LevelTiltProxy_setTiltState(swigCPtr, (int)tiltState);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public double getTrunnion() {
    double ret = NativeBindings.LevelTiltProxy_getTrunnion(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public void setTrunnion(double trunnion) {
    NativeBindings.LevelTiltProxy_setTrunnion(swigCPtr, trunnion);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public double getSighting() {
    double ret = NativeBindings.LevelTiltProxy_getSighting(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public void setSighting(double sighting) {
    NativeBindings.LevelTiltProxy_setSighting(swigCPtr, sighting);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public LevelTiltProxy() : this(NativeBindings.new_LevelTiltProxy__SWIG_1(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// GetCPtr turns a null copyMe into a zero pointer for the native call; the result is owned by
  /// this wrapper.
  /// </summary>
  public LevelTiltProxy(LevelTiltProxy copyMe) : this(NativeBindings.new_LevelTiltProxy__SWIG_2(LevelTiltProxy.GetCPtr(copyMe)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
