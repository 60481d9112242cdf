/*
 * Wraps a native pointer as an IBrimeto360MiniTargetProxy. It keeps its own handle and gives the
 * base class the pointer returned by the SWIGUpcast binding. Dispose deletes the native object
 * only when this wrapper owns it, then chains to the base. Equals and GetHashCode compare the raw
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
public class IBrimeto360MiniTargetProxy : IPrismIdTargetProxy {
  private HandleRef swigCPtr;

  internal IBrimeto360MiniTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IBrimeto360MiniTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IBrimeto360MiniTargetProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IBrimeto360MiniTargetProxy() {
    Dispose();
  }
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before deleting, so a second Dispose, such as one from the
        // finalizer, cannot delete the object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IBrimeto360MiniTargetProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
  public override bool Equals(object obj) {
    bool equal = false;
    if (!(obj is IBrimeto360MiniTargetProxy)) {
      return false;
    }
    IBrimeto360MiniTargetProxy instance = (IBrimeto360MiniTargetProxy)obj;
      equal = (this.swigCPtr.Handle.ToInt64() == instance.swigCPtr.Handle.ToInt64());
  return equal;
  }
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
}
}
