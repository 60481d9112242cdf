/*
 * Lets managed code receive scan-data updates from native code by subclassing and overriding
 * onScanDataUpdate. The public constructor creates the native listener, registers a weak handle to
 * this instance in a static map keyed by native pointer, and hands native code one static
 * callback. When native code calls back, the callback finds the instance by pointer and invokes
 * its virtual onScanDataUpdate with a non-owning update wrapper. Dispose deletes the native
 * listener and removes the map entry.
 */
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public partial class IScanDataListenerProxy : global::System.IDisposable {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
  private GCHandle swigGCHandle;

  internal IScanDataListenerProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetCPtr(IScanDataListenerProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanDataListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIScanDataListenerProxy(swigCPtr);
          // This runs while swigCPtr still holds the native address that Remove needs as its key;
          // after the next line the handle is zero and the entry could no longer be found.
          swigDisconnect();
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
      bool equals = false;
      if (obj is IScanDataListenerProxy) {
          equals =  (this.swigCPtr.Handle.ToInt64() == ((IScanDataListenerProxy)obj).swigCPtr.Handle.ToInt64());
      }
      return equals;
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void onScanDataUpdate(ScanDataUpdateProxy scanDataUpdate) {
    ScannerPInvoke.CSharpIScanDataListenerProxyOnScanDataUpdate(swigCPtr, ScanDataUpdateProxy.GetCPtr(scanDataUpdate));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public IScanDataListenerProxy() : this(ScannerPInvoke.CSharpNewIScanDataListenerProxy(), true) {
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    // A weak handle does not keep this wrapper alive; once it is collected, the callback finds a
    // null Target and drops the update.
    swigGCHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    // Registration happens only when a derived class overrides onScanDataUpdate with that single
    // ScanDataUpdateProxy parameter, so the map holds only instances whose overrides should
    // receive updates.
    if (SwigDerivedClassHasMethod("onScanDataUpdate", swigMethodTypes0)) {
      lock (_swigDirectorManager) {
        _swigDirectorManager.Add(swigCPtr.Handle, swigGCHandle);
      }
    }
    ScannerPInvoke.CSharpIScanDataListenerProxyDirectorConnect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, global::System.Type[] methodTypes) {
    return Brimeto.Ssi.DriverProxy.Common.Wrapper.SwigDirector.DerivedClassHasMethod(this, typeof(IScanDataListenerProxy), methodName, methodTypes);
  }

  private void swigDisconnect() {
    lock (_swigDirectorManager) {
      _swigDirectorManager.Remove(swigCPtr.Handle);
    }
  }

  public delegate void ScanDataUpdateCallback(global::System.IntPtr intPtr, global::System.IntPtr scanDataUpdate);

  private static void SwigDirectorIScanDataListenerProxy_onScanDataUpdate(global::System.IntPtr intPtr, global::System.IntPtr scanDataUpdate) {
        GCHandle gch;
        IScanDataListenerProxy target;
        lock (_swigDirectorManager) {
            gch = _swigDirectorManager[intPtr];
            target = gch.Target as IScanDataListenerProxy;
        }
        // The update wrapper is built with the ownership flag off, the same flag the proxies in
        // this document use to decide whether Dispose deletes native memory.
        if (target != null) target.onScanDataUpdate(new ScanDataUpdateProxy(scanDataUpdate, false));
  }
    
  /// <summary>
  /// Keeping the delegate in a static field keeps it reachable, so the function pointer handed to
  /// native code in SwigDirectorConnect stays valid.
  /// </summary>
  private static ScanDataUpdateCallback swigDelegate0 = new ScanDataUpdateCallback(SwigDirectorIScanDataListenerProxy_onScanDataUpdate);
  private static global::System.Type[] swigMethodTypes0 = new global::System.Type[] { typeof(ScanDataUpdateProxy) };
  private static System.Collections.Generic.Dictionary<global::System.IntPtr, GCHandle> _swigDirectorManager = new System.Collections.Generic.Dictionary<global::System.IntPtr, GCHandle>();
}

}
