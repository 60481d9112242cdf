/*
 * Wraps a native scan data update that pairs a point set with its point format. The constructor
 * passes the point set's handle and the format as an int to ScannerPInvoke, and the new wrapper
 * owns the resulting native object. The accessors read both values back and check for a pending
 * native exception after each call. Equals and GetHashCode are based on the native handle.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    public class ScanDataUpdateProxy : IDisposable {
      private HandleRef swigCPtr;
      /// <summary>
      /// When true, Dispose deletes the native update; cleared first so the delete happens only
      /// once.
      /// </summary>
      protected bool swigCMemOwn;
    
      internal ScanDataUpdateProxy(IntPtr cPtr, bool cMemoryOwn) {
        swigCMemOwn = cMemoryOwn;
        swigCPtr = new HandleRef(this, cPtr);
      }
    
      internal static HandleRef GetCPtr(ScanDataUpdateProxy obj) {
        return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
      }

      ~ScanDataUpdateProxy() {
        Dispose();
      }

      /// <summary>
      /// Lock plus zero-handle check let an explicit call and the finalizer both run without
      /// deleting twice.
      /// </summary>
      public virtual void Dispose() {
        lock(this) {
          if(swigCPtr.Handle != IntPtr.Zero) {
            if (swigCMemOwn) {
              swigCMemOwn = false;
              ScannerPInvoke.CSharpDeleteScanDataUpdateProxy(swigCPtr);
            }
            swigCPtr = new HandleRef(null, IntPtr.Zero);
          }
          GC.SuppressFinalize(this);
        }
      }
    

      /// <summary>
      /// Equal only when both wrappers hold the same native address; two disposed wrappers both
      /// hold zero and so compare equal.
      /// </summary>
      public override bool Equals(object obj) {
        bool equal = false;
        if (obj is ScanDataUpdateProxy) {
          ScanDataUpdateProxy instance = (ScanDataUpdateProxy)obj;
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
        // Uses the native address truncated to 32 bits, so wrappers that are equal by Equals get
        // the same hash.
        return (int)this.swigCPtr.Handle.ToInt64();
      }
    /// <summary>
    /// A null pointSet reaches native code as a zero handle via GetCPtr; the format enum is passed
    /// as its integer value.
    /// </summary>
    public ScanDataUpdateProxy(I3DPointVectorSCANNER pointSet, PointFormatTypeProxy pointFormateType) : this(ScannerPInvoke.CSharpNewScanDataUpdateProxy(I3DPointVectorSCANNER.GetCPtr(pointSet), (int)pointFormateType), true) {
      if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
      }

      public I3DPointVectorSCANNER getPointSet() {
        // The wrapper is created as owner, so disposing or finalizing it deletes the native point
        // set it wraps; each call yields a new wrapper.
        I3DPointVectorSCANNER ret = new I3DPointVectorSCANNER(ScannerPInvoke.CSharpScanDataUpdateProxyGetPointSet(swigCPtr), true);
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return ret;
      }

      public PointFormatTypeProxy getPointFormatType() {
        // The format comes back as an integer and is cast to the enum.
        int ret = (int)ScannerPInvoke.CSharpScanDataUpdateProxyGetPointFormatType(swigCPtr);
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return (PointFormatTypeProxy)ret;
      }

    }
}
