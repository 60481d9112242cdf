/*
 * Exposes a native scan parameter object: its resolution, frame, point format and output file
 * path, the lists of types it allows, factories that create a resolution or frame of a given type,
 * a scan estimate, and default values. Each method forwards the stored handle to a ScannerPInvoke
 * entry point and then rethrows any exception that native code left pending. Resolution and frame
 * wrappers are built without ownership, so native code keeps those objects. The type vectors and
 * the estimate are built with ownership, so disposing them frees their native side.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IScanParameterProxy : IDisposable {
  /// <summary>
  /// Native address wrapped with this proxy so the proxy stays reachable during each native call;
  /// it is zeroed on Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native parameter object; wrappers built with false never
  /// free it.
  /// </summary>
  protected bool swigCMemOwn;

  internal IScanParameterProxy(nint cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IScanParameterProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanParameterProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          // Ownership is cleared before the native delete, so a later call from the finalizer
          // finds nothing to free.
          ScannerPInvoke.CSharpDeleteIScanParameterProxy(swigCPtr);
        }
        // The handle is zeroed even for non-owning wrappers, so after Dispose every method passes
        // a zero pointer to native code.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool tResult = false;
    IScanParameterProxy tIScanParameterProxy = obj as IScanParameterProxy;
    if (tIScanParameterProxy != null)
      tResult = (((IScanParameterProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    return tResult;
  }

  public override int GetHashCode() {
    // Casting to int keeps only the low 32 bits of a 64-bit address; proxies that Equals treats as
    // equal still get equal hashes because both use the same address.
    return (int)((IntPtr)swigCPtr.Handle).ToInt64();
  }

  public virtual IScanResolutionProxy getResolution() {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanParameterProxyGetResolution(swigCPtr);
    // A zero pointer from native code becomes null; otherwise the wrapper does not own the
    // resolution, so disposing it leaves the native object alive.
    IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, false);
    // The pending exception is checked after the wrapper is built, so a native failure reaches the
    // caller as that exception and not as the returned value.
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setResolution(IScanResolutionProxy resolution) {
    ScannerPInvoke.CSharpIScanParameterProxySetResolution(swigCPtr, IScanResolutionProxy.GetHandle(resolution));
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy getFrame() {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanParameterProxyGetFrame(swigCPtr);
    // Same null and ownership rule as getResolution: zero gives null, and a non-zero pointer gives
    // a non-owning frame wrapper.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setFrame(Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy frame) {
    ScannerPInvoke.CSharpIScanParameterProxySetFrame(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy.getCPtr(frame));
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual PointFormatTypeProxy getPointFormatType() {
    // The native int is cast straight to the enum; C# does not check the range, so an int that
    // matches no member of PointFormatTypeProxy is returned as a bare numeric value.
    PointFormatTypeProxy ret = (PointFormatTypeProxy)ScannerPInvoke.CSharpIScanParameterProxyGetPointFormatType(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setPointFormatType(PointFormatTypeProxy pointFormatType) {
    // The enum is passed as its underlying int, so the native side receives the member's numeric
    // value.
    ScannerPInvoke.CSharpIScanParameterProxySetPointFormatType(swigCPtr, (int)pointFormatType);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual string getScanFilePath() {
    string ret = ScannerPInvoke.CSharpIScanParameterProxyGetScanFilePath(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual void setScanFilePath(string scanFilePath) {
    ScannerPInvoke.CSharpIScanParameterProxySetScanFilePath(swigCPtr, scanFilePath);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public virtual ResolutionTypeVector listAllScanResolutionTypes() {
    // Built with ownership true: this vector wrapper frees its native storage when it is disposed
    // or finalized, so callers should dispose it.
    ResolutionTypeVector ret = new ResolutionTypeVector(ScannerPInvoke.CSharpIScanParameterProxyListAllScanResolutionTypes(swigCPtr), true);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual IScanResolutionProxy createScanResolution(ResolutionTypeProxy resolutionType) {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanParameterProxyCreateScanResolution(swigCPtr, (int)resolutionType);
    // The new resolution is wrapped without ownership, so disposing the returned proxy does not
    // free it.
    IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual FrameTypeVectorScanner listAllFrameTypes() {
    FrameTypeVectorScanner ret = new FrameTypeVectorScanner(ScannerPInvoke.CSharpIScanParameterProxyListAllFrameTypes(swigCPtr), true);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy createScanFrame(Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy scanFrameType) {
    // The frame type is passed as an int, and a zero result gives null, as in the resolution
    // factory.
    IntPtr cPtr = ScannerPInvoke.CSharpIScanParameterProxyCreateScanFrame(swigCPtr, (int)scanFrameType);
    Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual PointFormatTypeVector listAllPointFormatTypes() {
    // Owned like the other type lists, so disposing the result frees the native vector.
    PointFormatTypeVector ret = new PointFormatTypeVector(ScannerPInvoke.CSharpIScanParameterProxyListAllPointFormatTypes(swigCPtr), true);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual IScanEstimateProxy estimateScan() {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanParameterProxyEstimateScan(swigCPtr);
    // Unlike the other pointer results in this class, the estimate is wrapped with ownership, so
    // disposing it, or its finalizer, deletes the native estimate.
    IScanEstimateProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanEstimateProxy(cPtr, true);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual IScanResolutionProxy getDefaultResolution() {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanParameterProxyGetDefaultResolution(swigCPtr);
    // The default resolution and the default frame below are both non-owning wrappers, and zero
    // maps to null.
    IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy getDefaultFrame() {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanParameterProxyGetDefaultFrame(swigCPtr);
    Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IFrameProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
