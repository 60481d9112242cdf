/*
 * Wraps a native link-quality event that carries one int, set at construction and read back with
 * getQuality; no setter is offered. Only an owning wrapper deletes its native object, and the
 * zeroed handle after Dispose stops a second delete.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class LinkQualityEventProxy : IDisposable {
  protected bool swigCMemOwn;
  private HandleRef swigCPtr;

  internal LinkQualityEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(LinkQualityEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LinkQualityEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_LinkQualityEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool ret = false;
    LinkQualityEventProxy o = obj as LinkQualityEventProxy;
    if (o != null) {
       // Compares native addresses, so two wrappers of one pointer are equal, and a disposed
       // wrapper equals any other disposed one.
       ret = this.swigCPtr.Handle.ToInt64() == ((LinkQualityEventProxy)obj).swigCPtr.Handle.ToInt64();
    }

    return ret;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The quality value is passed as given, with no range check on this side; the wrapper owns the
  /// native event it creates.
  /// </summary>
  public LinkQualityEventProxy(int quality) : this(NativeBindings.new_LinkQualityEventProxy(quality), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public int getQuality() {
    int ret = NativeBindings.LinkQualityEventProxy_getQuality(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
