/*
 * Wraps a native scan-state-update object and reads its scan state back into managed code. The
 * public constructor creates the native object and owns it, and Dispose, also run by the
 * finalizer, frees it and then zeroes the handle. After each native call, any pending native
 * exception is rethrown.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class ScanStateUpdateProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ScanStateUpdateProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ScanStateUpdateProxy obj) {
    // A null wrapper maps to a zero handle, so native calls get a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ScanStateUpdateProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before deleting, so a repeated Dispose cannot delete the object
          // twice.
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteScanStateUpdateProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

   public override bool Equals(object obj) {
     bool equality = false;
     if (obj is ScanStateUpdateProxy) {
       // Wrappers are equal when they hold the same native pointer address.
       equality = (((ScanStateUpdateProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
     }
     return equality; 
   }
 
   public override int GetHashCode() {
     return (int)this.swigCPtr.Handle.ToInt64(); 
   }

  /// <summary>
  /// The enum goes to native code as its int value, and true makes this wrapper own the new object.
  /// </summary>
  public ScanStateUpdateProxy(ScanStateProxy scanSate) : this(ScannerPInvoke.CSharpNewScanStateUpdateProxy((int)scanSate), true) {
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public ScanStateProxy getScanState() {
    ScanStateProxy ret = (ScanStateProxy)ScannerPInvoke.CSharpScanStateUpdateProxyGetScanState(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
