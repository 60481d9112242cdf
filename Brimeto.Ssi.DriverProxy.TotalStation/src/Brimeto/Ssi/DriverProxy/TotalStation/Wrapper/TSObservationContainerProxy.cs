/*
 * Wraps a native observation container behind a handle and deletes the native object on Dispose or
 * finalization when this wrapper owns it. Each public constructor creates a native container,
 * either empty, from an observation vector, or copied from another wrapper, and then throws any
 * exception that native code left pending.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class TSObservationContainerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TSObservationContainerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(TSObservationContainerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TSObservationContainerProxy() {
    Dispose();
  }

  /// <summary>
  /// Ownership is cleared before the delete, so repeated calls, including the one from the
  /// finalizer, free the native object at most once. The handle is zeroed even for wrappers that do
  /// not own their object.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        NativeBindings.delete_TSObservationContainerProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
      bool equal = false;
      if (obj is TSObservationContainerProxy)
          equal = (((TSObservationContainerProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
      return equal;
  }

  /// <summary>
  /// Hashes the native address. In a 64-bit process the cast keeps only the low 32 bits under the
  /// default unchecked context, so handle 0x100000010 hashes to 16, and wrappers that are equal by
  /// handle still hash alike.
  /// </summary>
  public override int GetHashCode() {
      return (int)this.swigCPtr.Handle.ToInt64();
  }


  public TSObservationContainerProxy(IObservationVector observations) : this(NativeBindings.new_TSObservationContainerProxy__SWIG_0(IObservationVector.GetCPtr(observations)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TSObservationContainerProxy() : this(NativeBindings.new_TSObservationContainerProxy__SWIG_1(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public IObservationVector getObservations() {
    // The returned vector is marked as owner of its native object, so disposing it frees that
    // object independently of this container.
    IObservationVector ret = new IObservationVector(NativeBindings.TSObservationContainerProxy_getObservations(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TSObservationContainerProxy(TSObservationContainerProxy copyMe) : this(NativeBindings.new_TSObservationContainerProxy__SWIG_2(TSObservationContainerProxy.GetHandle(copyMe)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
