/*
 * Wraps a native scan progress update that pairs a scan estimate with a completion percentage. The
 * constructor hands the estimate's handle and the percentage to ScannerPInvoke, and the new
 * wrapper owns the native object. The accessors read both values back and rethrow any pending
 * native exception. Equality and hashing follow the native handle.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    public class ScanProgressUpdateProxy : IDisposable {
      private HandleRef swigCPtr;
      /// <summary>
      /// Controls whether Dispose deletes the native update; reset before deleting so the delete
      /// runs at most once.
      /// </summary>
      protected bool swigCMemOwn;
    
      internal ScanProgressUpdateProxy(IntPtr cPtr, bool cMemoryOwn) {
        swigCMemOwn = cMemoryOwn;
        swigCPtr = new HandleRef(this, cPtr);
      }
    
      internal static HandleRef GetCPtr(ScanProgressUpdateProxy obj) {
        return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
      }

      ~ScanProgressUpdateProxy() {
        Dispose();
      }

      /// <summary>
      /// The lock and the zero-handle check make repeated or concurrent disposal from code and
      /// finalizer harmless.
      /// </summary>
      public virtual void Dispose() {
        lock(this) {
          if(swigCPtr.Handle != IntPtr.Zero) {
            if (swigCMemOwn) {
              swigCMemOwn = false;
              ScannerPInvoke.CSharpDeleteScanProgressUpdateProxy(swigCPtr);
            }
            swigCPtr = new HandleRef(null, IntPtr.Zero);
          }
          GC.SuppressFinalize(this);
        }
      }
    

      /// <summary>
      /// Compares native addresses only, so distinct wrappers around one native object are equal.
      /// </summary>
      public override bool Equals(object obj) {
        bool equal = false;
        if (obj is ScanProgressUpdateProxy) {
          ScanProgressUpdateProxy instance = (ScanProgressUpdateProxy)obj;
          if (instance == null)
              equal = false;
          else if (instance.swigCPtr.Handle != this.swigCPtr.Handle)
            equal = false;
          else 
            equal = true;
        }
        return equal;
      }

      public override int GetHashCode() {
        // Truncates the native address to an int; equal handles always give equal hashes.
        return (int)this.swigCPtr.Handle.ToInt64();
      }
    /// <summary>
    /// A null estimate becomes a zero handle through GetCPtr; percentageDone is passed on with no
    /// range check here.
    /// </summary>
    public ScanProgressUpdateProxy(IScanEstimateProxy scanEstimate, double percentageDone) : this(ScannerPInvoke.CSharpNewScanProgressUpdateProxy(IScanEstimateProxy.GetCPtr(scanEstimate), percentageDone), true) {
      if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
      }

      public IScanEstimateProxy getEstimate() {
        // The estimate wrapper is created as non-owner, so disposing it never deletes the native
        // estimate.
        IScanEstimateProxy ret = new IScanEstimateProxy(ScannerPInvoke.CSharpScanProgressUpdateProxyGetEstimate(swigCPtr), false);
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return ret;
      }

      public double getPercentageDone() {
        // Returns the native percentage as is, after the pending-exception check.
        double ret = ScannerPInvoke.CSharpScanProgressUpdateProxyGetPercentageDone(swigCPtr);
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return ret;
      }

    }
}
