/*
 * Wraps a native time-based resolution object whose setting is an integer time limit, with minimum
 * and maximum limits read from the native side. Each accessor forwards the stored native pointer
 * through ScannerPInvoke and then throws any exception the native call left pending, so on failure
 * the returned value is discarded. Dispose deletes the native object only if this wrapper owns it,
 * clears the pointer, and then calls the base Dispose.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class IResolutionTimeBasedProxy : IScanResolutionProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  internal IResolutionTimeBasedProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpIResolutionTimeBasedProxySWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so callers can pass null through to a native call as a
  /// null pointer.
  /// </summary>
  internal static System.Runtime.InteropServices.HandleRef GetCPtr(IResolutionTimeBasedProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IResolutionTimeBasedProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIResolutionTimeBasedProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
      bool equals = false;
      if (obj is IResolutionTimeBasedProxy) {
          equals =  (this.swigCPtr.Handle.ToInt64() == ((IResolutionTimeBasedProxy)obj).swigCPtr.Handle.ToInt64());
      }
      return equals;
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual int getTimeLimit() {
    // Unlike the double-valued settings of the other resolution wrappers here, the time limit and
    // its bounds travel as int.
    int ret = ScannerPInvoke.CSharpIResolutionTimeBasedProxyGetTimeLimit(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setTimeLimit(int timeLimit) {
    ScannerPInvoke.CSharpIResolutionTimeBasedProxySetTimeLimit(swigCPtr, timeLimit);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual int getTimeLimitMin() {
    int ret = ScannerPInvoke.CSharpIResolutionTimeBasedProxyGetTimeLimitMin(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual int getTimeLimitMax() {
    int ret = ScannerPInvoke.CSharpIResolutionTimeBasedProxyGetTimeLimitMax(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
