/*
 * Wraps a native tilt offset as a subclass of the instrument error proxy and exposes its trunnion
 * and sighting values. Ownership is tracked twice: swigCMemOwnDerived decides whether this class
 * deletes its own pointer, while the base receives the upcast pointer and its own copy of the
 * flag. getTiltOffset turns a general instrument error proxy into this type. The getters are plain
 * reads that rethrow pending native exceptions.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ITiltOffsetProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  internal ITiltOffsetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITiltOffsetProxy_SWIGSmartPtrUpcast(cPtr), cMemoryOwn) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetOffsetHandle(ITiltOffsetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITiltOffsetProxy() {
    Dispose();
  }

  public override void Dispose() {
    // Runs from both Dispose and the finalizer. Because the flag is cleared before the delete, a
    // second call never deletes again but still zeroes the handle and calls the base.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwnDerived) {
        swigCMemOwnDerived = false;
        NativeBindings.delete_ITiltOffsetProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITiltOffsetProxy) {
      ITiltOffsetProxy ilsObj = (ITiltOffsetProxy)obj;
      // Compares native pointers only, so two wrappers of the same native offset are equal.
      equal = (ilsObj.swigCPtr.Handle == this.swigCPtr.Handle);
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual double getTrunnion() {
    double ret = NativeBindings.ITiltOffsetProxy_getTrunnion(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getSighting() {
    double ret = NativeBindings.ITiltOffsetProxy_getSighting(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ITiltOffsetProxy getTiltOffset(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy iObj) {
    IntPtr cPtr = NativeBindings.ITiltOffsetProxy_getTiltOffset(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(iObj));
    // A zero result gives null; otherwise the proxy is built with cMemoryOwn false, so disposing
    // it never deletes the native object.
    ITiltOffsetProxy ret = (cPtr == IntPtr.Zero) ? null : new ITiltOffsetProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
