/*
 * Wraps a native data-update object built from an observation container and lets callers read that
 * container back. The wrapper owns the native object it creates and deletes it once, from Dispose
 * or the finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class DataUpdateProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal DataUpdateProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(DataUpdateProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~DataUpdateProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_DataUpdateProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    var other = obj as DataUpdateProxy;
    if (other == null)
      return false;
    // Two wrappers are equal when they hold the same native address, even if they are different
    // .NET objects.
    return this.swigCPtr.Handle.ToInt64() == ((DataUpdateProxy) obj).swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode(){
    // Hashes the same address that Equals compares, cut to 32 bits, so equal wrappers always hash
    // alike.
    return (int) this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// A null container becomes a zero handle through GetHandle before reaching the native
  /// constructor.
  /// </summary>
  public DataUpdateProxy(TSObservationContainerProxy observationContainer) : this(NativeBindings.new_DataUpdateProxy(TSObservationContainerProxy.GetHandle(observationContainer)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public TSObservationContainerProxy getObservationContainer() {
    // The returned wrapper is built with false, so disposing it only clears its handle and deletes
    // nothing on the native side.
    TSObservationContainerProxy ret = new TSObservationContainerProxy(NativeBindings.DataUpdateProxy_getObservationContainer(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
