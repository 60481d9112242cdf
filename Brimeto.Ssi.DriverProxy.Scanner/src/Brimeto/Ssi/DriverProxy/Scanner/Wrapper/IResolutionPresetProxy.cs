/*
 * Wraps a native resolution-preset object so managed code can list the preset types it supports
 * and read or set the active one. Each accessor passes the stored native pointer to a
 * ScannerPInvoke entry point, then takes and throws any exception the native side left pending, so
 * native errors surface as managed exceptions right after the call. The pointer stays usable from
 * construction until Dispose, which deletes the native object only when this wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class IResolutionPresetProxy : IScanResolutionProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base class is handed the pointer converted by the upcast entry point, while this class
  /// keeps the original pointer for its own native calls.
  /// </summary>
  internal IResolutionPresetProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpIResolutionPresetProxySWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetCPtr(IResolutionPresetProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IResolutionPresetProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIResolutionPresetProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
      bool equals = false;
      if (obj is IResolutionPresetProxy) {
          equals =  (this.swigCPtr.Handle.ToInt64() == ((IResolutionPresetProxy)obj).swigCPtr.Handle.ToInt64());
      }
      return equals;
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual PresetTypeVector listSupportedPresetTypes() {
    PresetTypeVector ret = new PresetTypeVector(ScannerPInvoke.CSharpIResolutionPresetProxyListSupportedPresetTypes(swigCPtr), true);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual PresetTypeProxy getPresetType() {
    int ret = ScannerPInvoke.CSharpIResolutionPresetProxyGetPresetType(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    // The cast does no checking: a native value outside the enum's defined members still yields a
    // PresetTypeProxy without error.
    return (PresetTypeProxy)ret;
  }

  public virtual void setPresetType(PresetTypeProxy presetType) {
    ScannerPInvoke.CSharpIResolutionPresetProxySetPresetType(swigCPtr, (int)presetType);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

}

}
