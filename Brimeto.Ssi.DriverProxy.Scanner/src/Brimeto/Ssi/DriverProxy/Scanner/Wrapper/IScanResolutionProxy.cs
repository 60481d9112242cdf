/*
 * Wraps a native scan-resolution object, held by pointer in swigCPtr, and forwards each query to a
 * ScannerPInvoke entry point. After every native call, an exception left pending by the native
 * side is taken and rethrown here. Cleanup depends on ownership: Dispose, which the finalizer also
 * calls, deletes the native object only while swigCMemOwn is set. clone returns a new owning
 * wrapper. The static getResolution* casts return non-owning wrappers, which never delete the
 * pointer they hold.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IScanResolutionProxy : IDisposable {
  /// <summary>
  /// Native pointer, paired with this wrapper in a HandleRef so the wrapper stays reachable during
  /// a native call. It is reset to zero once disposed.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. It is cleared before the delete, so a
  /// later Dispose or the finalizer cannot delete twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal IScanResolutionProxy(IntPtr cPtr, bool cMemoryOwn) {
    
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Maps null to a zero handle, so the static casts can pass a null argument through to native
  /// code without dereferencing it.
  /// </summary>
  internal static HandleRef GetHandle(IScanResolutionProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanResolutionProxy() {
    Dispose();
  }

  /// <summary>
  /// A second call does nothing further, because the zeroed handle skips the delete.
  /// SuppressFinalize stops the finalizer from running after an explicit Dispose.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIScanResolutionProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Equality is by native address alone, ignoring ownership; two disposed wrappers both hold zero
  /// and so compare equal.
  /// </summary>
  public override bool Equals(object obj) {
    bool r = false;

    IScanResolutionProxy p = obj as IScanResolutionProxy;

    if (p != null) {
        r = (((IScanResolutionProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    }

    return r;
  }

  /// <summary>
  /// Uses the address truncated to 32 bits, so equal addresses give equal hashes, as Equals
  /// requires.
  /// </summary>
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual ResolutionTypeProxy getResolutionType() {
    // The native int is cast straight to the enum; a value with no named member still converts
    // without error.
    int ret = ScannerPInvoke.CSharpIScanResolutionProxyGetResolutionType(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return (ResolutionTypeProxy)ret;
  }

  public virtual IScanResolutionProxy clone() {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanResolutionProxyClone(swigCPtr);
    // The owning wrapper is built before the pending check. If that check throws, the wrapper
    // becomes unreachable and its finalizer deletes the native copy.
    IScanResolutionProxy ret = (cPtr == IntPtr.Zero) ? null : new IScanResolutionProxy(cPtr, true);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public static IResolutionAngularProxy getResolutionAngular(IScanResolutionProxy iObj) {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanResolutionProxyGetResolutionAngular(IScanResolutionProxy.GetHandle(iObj));
    // A zero result gives null. The wrapper is built non-owning, so disposing it never deletes
    // native memory.
    IResolutionAngularProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionAngularProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public static IResolutionPresetProxy getResolutionPreset(IScanResolutionProxy iObj) {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanResolutionProxyGetResolutionPreset(IScanResolutionProxy.GetHandle(iObj));
    IResolutionPresetProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionPresetProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public static IResolutionSpatialProxy getResolutionSpatial(IScanResolutionProxy iObj) {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanResolutionProxyGetResolutionSpatial(IScanResolutionProxy.GetHandle(iObj));
    IResolutionSpatialProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionSpatialProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public static IResolutionTimeBasedProxy getResolutionTimeBased(IScanResolutionProxy iObj) {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanResolutionProxyGetResolutionTimeBased(IScanResolutionProxy.GetHandle(iObj));
    IResolutionTimeBasedProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionTimeBasedProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Same cast pattern as the other getResolution* methods: zero gives null, and any result does
  /// not own its pointer.
  /// </summary>
  public static IResolutionSpeedProxy getResolutionSpeed(IScanResolutionProxy iObj) {
    IntPtr cPtr = ScannerPInvoke.CSharpIScanResolutionProxyGetResolutionSpeed(IScanResolutionProxy.GetHandle(iObj));
    IResolutionSpeedProxy ret = (cPtr == IntPtr.Zero) ? null : new IResolutionSpeedProxy(cPtr, false);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

}

}
