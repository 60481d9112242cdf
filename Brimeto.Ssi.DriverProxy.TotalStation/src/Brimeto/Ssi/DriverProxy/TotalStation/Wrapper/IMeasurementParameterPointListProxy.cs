/*
 * Wraps a native point-list measurement parameter, letting managed code read and replace its list
 * of spherical 3D points. Construction, disposal and equality follow the same pattern as the other
 * parameter proxies: a private handle for this type, an upcast pointer for the base, and deletion
 * only when owned. Each native call is followed by a pending-exception check that rethrows the
 * error recorded on the native side.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IMeasurementParameterPointListProxy : IMeasurementParameterProxy {
  private HandleRef swigCPtr;

  internal IMeasurementParameterPointListProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGIMeasurementParameterPointListProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getPointListHandleRef(IMeasurementParameterPointListProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMeasurementParameterPointListProxy() {
    Dispose();
  }

  override public void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteIMeasurementParameterPointListProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
        var otherObj = obj as IMeasurementParameterPointListProxy;
        if ( ( otherObj == null ) || ( ((IMeasurementParameterPointListProxy)obj).swigCPtr.Handle.ToInt64() != swigCPtr.Handle.ToInt64() ) ) {
            return false;
        }
        else {
            return true;
        }
    }
    
  public override int GetHashCode() {
        // Equal handles give equal hashes; with a 64-bit handle the cast keeps only the low 32
        // bits.
        return (int)swigCPtr.Handle.ToInt64();
  }
  public virtual Spherical3DPointVector getPointList() {
    // The vector takes ownership of the returned native list, so disposing it releases that list.
    Spherical3DPointVector ret = new Spherical3DPointVector(NativeBindings.IMeasurementParameterPointListProxy_getPointList(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setPointList(Spherical3DPointVector pointList) {
    NativeBindings.IMeasurementParameterPointListProxy_setPointList(swigCPtr, Spherical3DPointVector.GetHandle(pointList));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
