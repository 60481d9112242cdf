/*
 * Wraps a native speed-based resolution object with two adjustable values, vertical speed and
 * frequency, each paired with getters for the minimum and maximum the native side reports. Calls
 * go straight through ScannerPInvoke with the stored native pointer, and after each one any
 * exception recorded natively is taken and thrown, so a setter value the native side rejects shows
 * up as a managed exception. The pointer is cleared in Dispose, and the native object is deleted
 * only when this wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class IResolutionSpeedProxy : IScanResolutionProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The upcast entry point converts the pointer before the base constructor receives it; this
  /// class keeps the unconverted pointer for its own native calls.
  /// </summary>
  internal IResolutionSpeedProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpIResolutionSpeedProxySWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetCPtr(IResolutionSpeedProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IResolutionSpeedProxy() {
    Dispose();
  }

  /// <summary>
  /// Locking on the instance serializes an explicit Dispose with the finalizer's call, and the
  /// native delete runs at most once because the ownership flag is cleared before it.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIResolutionSpeedProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
      bool equals = false;
      if (obj is IResolutionSpeedProxy) {
          equals =  (this.swigCPtr.Handle.ToInt64() == ((IResolutionSpeedProxy)obj).swigCPtr.Handle.ToInt64());
      }
      return equals;
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual double getVerticalSpeed() {
    double ret = ScannerPInvoke.CSharpIResolutionSpeedProxyGetVerticalSpeed(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setVerticalSpeed(double speed) {
    // The value is not compared with getVerticalSpeedMin or getVerticalSpeedMax here; whatever
    // checks apply are made natively and reported through the pending-exception test.
    ScannerPInvoke.CSharpIResolutionSpeedProxySetVerticalSpeed(swigCPtr, speed);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual double getVerticalSpeedMin() {
    double ret = ScannerPInvoke.CSharpIResolutionSpeedProxyGetVerticalSpeedMin(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual double getVerticalSpeedMax() {
    double ret = ScannerPInvoke.CSharpIResolutionSpeedProxyGetVerticalSpeedMax(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual double getFrequency() {
    double ret = ScannerPInvoke.CSharpIResolutionSpeedProxyGetFrequency(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setFrequency(double frequency) {
    // As with vertical speed, the frequency goes to native code with no managed-side range check.
    ScannerPInvoke.CSharpIResolutionSpeedProxySetFrequency(swigCPtr, frequency);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual double getFrequencyMin() {
    double ret = ScannerPInvoke.CSharpIResolutionSpeedProxyGetFrequencyMin(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual double getFrequencyMax() {
    double ret = ScannerPInvoke.CSharpIResolutionSpeedProxyGetFrequencyMax(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
