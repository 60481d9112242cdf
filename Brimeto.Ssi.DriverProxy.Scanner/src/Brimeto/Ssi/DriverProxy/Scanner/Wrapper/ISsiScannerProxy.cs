/*
 * Wraps a native scanner interface on top of ISsiInterfaceProxy. The base class receives an upcast
 * pointer, while this class keeps the scanner pointer in its own swigCPtr. Scan control, state
 * queries and listener registration are each forwarded through ScannerPInvoke, and any pending
 * native exception is rethrown afterwards. createScanParameter returns an owning wrapper of the
 * type startScan takes. getSsiScanner turns a generic interface wrapper into a non-owning scanner
 * wrapper.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISsiScannerProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  /// <summary>
  /// Kept apart from the base pointer because the upcast address may differ. Scanner calls use this
  /// pointer, and base calls use the base's own.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The pointer is upcast before the base constructor runs. cMemoryOwn sets the inherited
  /// swigCMemOwn, which Dispose here reads.
  /// </summary>
  internal ISsiScannerProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpISsiScannerProxySWIGUpcast(cPtr), cMemoryOwn) {
    
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ISsiScannerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiScannerProxy() {
    Dispose();
  }

  /// <summary>
  /// swigCMemOwn is a single field shared with the base class. Clearing it before the delete means
  /// base.Dispose finds the wrapper already marked non-owning.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteISsiScannerProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool r = false;

    ISsiScannerProxy p = obj as ISsiScannerProxy;

    // Casting to object makes this a plain reference null check, unaffected by any overloaded ==.
    if ((object)p != null) {
        r = (((ISsiScannerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    }

    return r;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void addScanDataListener(IScanDataListenerProxy listener) {
    ScannerPInvoke.CSharpISsiScannerProxyAddScanDataListener(swigCPtr, IScanDataListenerProxy.GetCPtr(listener));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual void removeScanDataListener(IScanDataListenerProxy listener) {
    ScannerPInvoke.CSharpISsiScannerProxyRemoveScanDataListener(swigCPtr, IScanDataListenerProxy.GetCPtr(listener));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual void addScanProgressListener(IScanProgressListenerProxy listener) {
    ScannerPInvoke.CSharpISsiScannerProxyAddScanProgressListener(swigCPtr, IScanProgressListenerProxy.GetCPtr(listener));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual void removeScanProgressListener(IScanProgressListenerProxy listener) {
    ScannerPInvoke.CSharpISsiScannerProxyRemoveScanProgressListener(swigCPtr, IScanProgressListenerProxy.GetCPtr(listener));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  /// <summary>
  /// Only the listener's native pointer reaches the scanner. Disposing that listener deletes its
  /// native object and drops its handleMap entry, after which dispatched callbacks for its address
  /// are ignored.
  /// </summary>
  public virtual void addScanStateListener(IScanStateListenerProxy listener) {
    ScannerPInvoke.CSharpISsiScannerProxyAddScanStateListener(swigCPtr, IScanStateListenerProxy.GetHandle(listener));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  /// <summary>
  /// GetHandle returns the pointer stored in the wrapper, so the same listener instance yields the
  /// same pointer it was added with.
  /// </summary>
  public virtual void removeScanStateListener(IScanStateListenerProxy listener) {
    ScannerPInvoke.CSharpISsiScannerProxyRemoveScanStateListener(swigCPtr, IScanStateListenerProxy.GetHandle(listener));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual ScanStateProxy getScanningState() {
    // The native int is cast directly to the enum without any range check.
    ScanStateProxy ret = (ScanStateProxy)ScannerPInvoke.CSharpISsiScannerProxyGetScanningState(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void startScan(IScanParameterProxy scanParameter) {
    ScannerPInvoke.CSharpISsiScannerProxyStartScan(swigCPtr, IScanParameterProxy.GetCPtr(scanParameter));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual void stopScan() {
    ScannerPInvoke.CSharpISsiScannerProxyStopScan(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual void suspendScan() {
    ScannerPInvoke.CSharpISsiScannerProxySuspendScan(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual void resumeScan() {
    ScannerPInvoke.CSharpISsiScannerProxyResumeScan(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual IScanParameterProxy createScanParameter() {
    IntPtr cPtr = ScannerPInvoke.CSharpISsiScannerProxyCreateScanParameter(swigCPtr);
    // Built with ownership true, unlike the getSsiScanner result, so this wrapper's Dispose or
    // finalizer is responsible for the native parameter.
    IScanParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanParameterProxy(cPtr, true);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Relies on the base class's getCPtr instead of a GetHandle of this class. A zero result gives
  /// null.
  /// </summary>
  public static ISsiScannerProxy getSsiScanner(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    IntPtr cPtr = ScannerPInvoke.CSharpISsiScannerProxyGetSsiScanner(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Built with cMemoryOwn false, so this class's Dispose skips the scanner delete for the
    // returned wrapper.
    ISsiScannerProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiScannerProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
