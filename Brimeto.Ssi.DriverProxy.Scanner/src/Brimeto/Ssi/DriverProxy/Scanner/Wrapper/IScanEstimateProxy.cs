/*
 * Wraps a native scan estimate object behind a pointer and reads its predicted time and point
 * counts through ScannerPInvoke calls. Each getter passes the stored handle to native code, then
 * rethrows any exception that native code left pending, before it returns. Whether Dispose deletes
 * the native object depends on the ownership flag given at construction, and estimateScan in the
 * parameter proxy hands out owning instances.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IScanEstimateProxy : IDisposable {
  /// <summary>
  /// HandleRef ties the native address to this wrapper, so the wrapper stays alive for the length
  /// of each native call; the address becomes zero once the wrapper is disposed.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this proxy must delete the native object; it is cleared before the delete so that a
  /// second Dispose or the finalizer cannot delete twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal IScanEstimateProxy(nint cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IScanEstimateProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanEstimateProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIScanEstimateProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool tResult = false;
    IScanEstimateProxy tIScanEstimateProxy = obj as IScanEstimateProxy;
    if (tIScanEstimateProxy != null)
      tResult = (((IScanEstimateProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    return tResult;
  }

  public override int GetHashCode() {
    return (int)((IntPtr)swigCPtr.Handle).ToInt64();
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.TimeEstimateProxy getTimeEstimate() {
    // The time estimate is wrapped with ownership false, so disposing it leaves the native value
    // to this estimate.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.TimeEstimateProxy ret = new Brimeto.Ssi.DriverProxy.Common.Wrapper.TimeEstimateProxy(ScannerPInvoke.CSharpIScanEstimateProxyGetTimeEstimate(swigCPtr), false);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual int getPointsNumberRemaining() {
    int ret = ScannerPInvoke.CSharpIScanEstimateProxyGetPointsNumberRemaining(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual int getPointsNumberScanned() {
    int ret = ScannerPInvoke.CSharpIScanEstimateProxyGetPointsNumberScanned(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual int getPointsNumberPredicted() {
    int ret = ScannerPInvoke.CSharpIScanEstimateProxyGetPointsNumberPredicted(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
