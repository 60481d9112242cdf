/*
 * Exposes a native horizontal-angle offset as a managed proxy, with a setter and a getter that
 * each pass a double to or from NativeBindings and then surface any pending native exception. It
 * follows the same pointer-holding and disposal scheme as the other interface proxies here, and
 * getSsiHorizontalAngleAdjustment obtains a non-owning instance from an existing interface proxy.
 */
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{

using System;
using System.Runtime.InteropServices;

public class ISsiHorizontalAngleAdjustmentProxy : ISsiInterfaceProxy {
  HandleRef swigCPtr;

  internal ISsiHorizontalAngleAdjustmentProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiHorizontalAngleAdjustmentProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiHorizontalAngleAdjustmentProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiHorizontalAngleAdjustmentProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteISsiHorizontalAngleAdjustmentProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Equality is identity of the native pointer: two separate proxies wrapping the same native
  /// object compare equal, and a proxy of another type never does.
  /// </summary>
  public override bool Equals(object obj)
  {
      bool retVal;
      if (obj == null)
          retVal = false;
      else
      {
          ISsiHorizontalAngleAdjustmentProxy p = obj as ISsiHorizontalAngleAdjustmentProxy;
          if (p == null)
              retVal = false;
          else
              retVal = this.swigCPtr.Handle.ToInt64() == p.swigCPtr.Handle.ToInt64();
      }
      return retVal;
  }

  /// <summary>
  /// The 64-bit pointer value is cast to int, which in the default unchecked context keeps only the
  /// low 32 bits; a handle of 0x100000010 hashes to 16, so distinct pointers can share a hash.
  /// </summary>
  public override int GetHashCode()
  {
      return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual void setHorizontalAngleOffset(double horizontalAngleOffset) {
    NativeBindings.ISsiHorizontalAngleAdjustmentProxy_setHorizontalAngleOffset(swigCPtr, horizontalAngleOffset);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The value is returned exactly as the native side gave it; no range check or unit conversion
  /// happens here.
  /// </summary>
  public virtual double getHorizontalAngleOffset() {
    double ret = NativeBindings.ISsiHorizontalAngleAdjustmentProxy_getHorizontalAngleOffset(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISsiHorizontalAngleAdjustmentProxy getSsiHorizontalAngleAdjustment(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiHorizontalAngleAdjustmentProxy_getSsiHorizontalAngleAdjustment(ISsiInterfaceProxy.getCPtr(iObj));
    ISsiHorizontalAngleAdjustmentProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiHorizontalAngleAdjustmentProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
