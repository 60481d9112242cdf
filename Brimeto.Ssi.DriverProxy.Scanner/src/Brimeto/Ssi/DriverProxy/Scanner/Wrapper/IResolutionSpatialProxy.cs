/*
 * Wraps a native spatial-resolution object, exposing the sampling interval in meters and the
 * minimum and maximum resolution the native side reports. Every getter and setter passes the
 * stored native pointer to a ScannerPInvoke entry point and throws any pending native exception
 * before returning. Dispose deletes the native object only when owned, then clears the pointer, so
 * later calls pass a zero handle.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class IResolutionSpatialProxy : IScanResolutionProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  internal IResolutionSpatialProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpIResolutionSpatialProxySWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetCPtr(IResolutionSpatialProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IResolutionSpatialProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // Repeat calls, including the finalizer after an explicit Dispose, find a zero handle and
      // skip the native delete; SuppressFinalize stops the finalizer from running once Dispose
      // has.
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIResolutionSpatialProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
      bool equals = false;
      if (obj is IResolutionSpatialProxy) {
          // Two wrappers around the same native address compare equal, even when they are separate
          // managed objects.
          equals =  (this.swigCPtr.Handle.ToInt64() == ((IResolutionSpatialProxy)obj).swigCPtr.Handle.ToInt64());
      }
      return equals;
  }
  
  public override int GetHashCode() {
    // The 64-bit handle is narrowed to int, so in a 64-bit process only the low 32 bits feed the
    // hash; equal handles still hash equally, matching Equals.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getIntervalInMeter() {
    double ret = ScannerPInvoke.CSharpIResolutionSpatialProxyGetIntervalInMeter(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setIntervalInMeter(double intervalInMeter) {
    ScannerPInvoke.CSharpIResolutionSpatialProxySetIntervalInMeter(swigCPtr, intervalInMeter);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual double getResolutionMin() {
    double ret = ScannerPInvoke.CSharpIResolutionSpatialProxyGetResolutionMin(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual double getResolutionMax() {
    double ret = ScannerPInvoke.CSharpIResolutionSpatialProxyGetResolutionMax(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
