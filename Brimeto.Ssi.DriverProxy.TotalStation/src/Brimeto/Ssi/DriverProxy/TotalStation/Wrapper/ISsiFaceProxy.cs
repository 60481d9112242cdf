/*
 * Wraps a native face interface for managed callers: each method passes this object's native
 * pointer to a NativeBindings entry point and then throws any exception the native side left
 * pending. Lifetime is split with the base class, which holds the upcast pointer and is disposed
 * after this class releases its own.
 */
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{

using System;
using System.Runtime.InteropServices;

public class ISsiFaceProxy : ISsiInterfaceProxy {
  HandleRef swigCPtr;

  /// <summary>
  /// The base is handed the pointer converted by the upcast binding, while swigCPtr keeps the
  /// unconverted one that every call here uses; cMemoryOwn decides whether Dispose deletes the
  /// native object.
  /// </summary>
  internal ISsiFaceProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiFaceProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiFaceProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiFaceProxy() {
    Dispose();
  }

  /// <summary>
  /// Under the lock, the ownership flag is cleared before the native delete, so a second Dispose
  /// (or the finalizer after an explicit Dispose) cannot delete twice; the handle is then zeroed
  /// even when it was not owned.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteISsiFaceProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
      bool retVal;
      if (obj == null)
          retVal = false;
      else
      {
          ISsiFaceProxy p = obj as ISsiFaceProxy;
          if (p == null)
              retVal = false;
          else
              retVal = this.swigCPtr.Handle.ToInt64() == p.swigCPtr.Handle.ToInt64();
      }
      return retVal;
  }

  public override int GetHashCode()
  {
      return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual InstrumentFaceVector listSupportedInstrumentFaces() {
    InstrumentFaceVector ret = new InstrumentFaceVector(NativeBindings.ISsiFaceProxy_listSupportedInstrumentFaces(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isInstrumentFaceSupported(InstrumentFaceProxy instrumentFace) {
    bool ret = NativeBindings.ISsiFaceProxy_isInstrumentFaceSupported(swigCPtr, (int)instrumentFace);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual InstrumentFaceProxy getFace() {
    InstrumentFaceProxy ret = (InstrumentFaceProxy)NativeBindings.ISsiFaceProxy_getFace(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void changeFace() {
    NativeBindings.ISsiFaceProxy_changeFace(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// A zero pointer from the lookup gives null; otherwise the wrapper is built with ownership off,
  /// so disposing it never deletes the native face object.
  /// </summary>
  public static ISsiFaceProxy getSsiFace(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiFaceProxy_getSsiFace(ISsiInterfaceProxy.getCPtr(iObj));
    ISsiFaceProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiFaceProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
