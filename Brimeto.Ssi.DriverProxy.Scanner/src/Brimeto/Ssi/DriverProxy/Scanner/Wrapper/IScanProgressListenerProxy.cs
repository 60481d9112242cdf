/*
 * Lets managed code receive scan progress callbacks from native code by subclassing this listener
 * and overriding onScanProgress. The public constructor creates and owns a native listener. When a
 * subclass overrides onScanProgress, it records a weak handle to the listener in a static map
 * keyed by the native address. In every case it hands native code one shared static callback. When
 * native code reports progress, that callback looks the listener up by address and calls its
 * onScanProgress with a non-owning update wrapper. Dispose deletes the native listener and removes
 * its map entry.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class IScanProgressListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// A weak handle, so the map does not keep the listener alive; an unreferenced listener can be
  /// collected and its callbacks then do nothing.
  /// </summary>
  private GCHandle swigGCHandle;
  public delegate void ScanProgressCallback(nint intPtr, nint scanProgressUpdate);
  /// <summary>
  /// Held in a static field so the delegate given to native code stays reachable and is not
  /// collected while native code may still call it.
  /// </summary>
  private static ScanProgressCallback scanProgressDelegate = new ScanProgressCallback(SwigDirectorMethodonScanProgress);

  internal IScanProgressListenerProxy(nint cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IScanProgressListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanProgressListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIScanProgressListenerProxy(swigCPtr);
          // swigCPtr still holds the address here, because it is zeroed only after this block, so
          // the matching map entry is found and removed.
          SwigDirectorDisconnect();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool tResult = false;
    IScanProgressListenerProxy tIScanProgressListenerProxy = obj as IScanProgressListenerProxy;
    if (tIScanProgressListenerProxy != null)
      tResult = (((IScanProgressListenerProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    return tResult;
  }

  public override int GetHashCode() {
    return (int)((IntPtr)swigCPtr.Handle).ToInt64();
  }

  public virtual void onScanProgress(ScanProgressUpdateProxy scanProgressUpdate) {
    // The base implementation calls the native method; a subclass override replaces this, and that
    // override is what the director callback reaches.
    ScannerPInvoke.CSharpIScanProgressListenerProxyOnScanProgress(swigCPtr, ScanProgressUpdateProxy.GetCPtr(scanProgressUpdate));
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
  }

  /// <summary>
  /// Creates an owned native listener; the internal constructor skips SwigDirectorConnect, so
  /// wrappers made through it never receive callbacks.
  /// </summary>
  public IScanProgressListenerProxy() : this(ScannerPInvoke.CSharpNewIScanProgressListenerProxy(), true) {
    if (ScannerPInvoke.PendingException.HasPendingException)         throw ScannerPInvoke.PendingException.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    GCHandle mGCHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    swigGCHandle = mGCHandle;
    // A plain IScanProgressListenerProxy is not added to the map, so callbacks for it return early
    // in the dispatcher.
    if (SwigDerivedClassHasMethod("onScanProgress", scanProgressMethodTypes)) {
      Dictionary<IntPtr, GCHandle> tIScanProgressListenerProxy_GCHandle_Map = gcHandleMap;
      lock (tIScanProgressListenerProxy_GCHandle_Map) {
        gcHandleMap.Add(swigCPtr.Handle, swigGCHandle);
      }
    }
    ScannerPInvoke.CSharpIScanProgressListenerProxyDirectorConnect(swigCPtr, scanProgressDelegate);
  }

  private void SwigDirectorDisconnect() {
    Dictionary<IntPtr, GCHandle> tIScanProgressListenerProxy_GCHandle_Map = gcHandleMap;
    lock (tIScanProgressListenerProxy_GCHandle_Map) {
      gcHandleMap.Remove(swigCPtr.Handle);
    }
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo =  null as System.Reflection.MethodInfo;
    System.Reflection.MethodInfo[] methods = GetType().GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

    // Scans public and non-public instance methods for the first one named methodName whose
    // parameter types match exactly; for example, a subclass that overrides
    // onScanProgress(ScanProgressUpdateProxy) yields that override, whose declaring type is the
    // subclass.
    for (int i = 0; (i < methods.Length) && (methodInfo == null); i++) {
      if (methods[i].Name == methodName) {
        System.Reflection.ParameterInfo[] parameters = methods[i].GetParameters();
        if (parameters != null && parameters.Length == methodTypes.Length) {
          bool parametersAreMatching = true;
          for (int j = 0; j < parameters.Length; j++) {
            if (parameters[j].ParameterType != methodTypes[j])
              parametersAreMatching = false;
          }
          if (parametersAreMatching)
            methodInfo = methods[i];
        }
      }
    }

    // False for the base class's own method, so only subclasses that override it get registered.
    return (methodInfo == null) ? false : methodInfo.DeclaringType.IsSubclassOf(typeof(IScanProgressListenerProxy));
  }

  private static System.Type[] scanProgressMethodTypes = new System.Type[] { typeof(ScanProgressUpdateProxy) };

  private static Dictionary<IntPtr, GCHandle> gcHandleMap = new Dictionary<IntPtr, GCHandle>();

  /// <summary>
  /// Called from native code with the native listener pointer; a pointer not in the map is
  /// ignored, and so is a collected target.
  /// </summary>
  private static void SwigDirectorMethodonScanProgress(nint intPtr, nint scanProgressUpdate) {
    GCHandle tGCHandle;
    IScanProgressListenerProxy target;
    Dictionary<IntPtr, GCHandle> tIScanProgressListenerProxy_GCHandle_Map = gcHandleMap;
    lock (tIScanProgressListenerProxy_GCHandle_Map) {
      if (!gcHandleMap.TryGetValue(intPtr, out tGCHandle)) return;
      // The weak target is read inside the lock, but the call below runs outside it, so a long
      // onScanProgress does not block other callbacks or Dispose.
      target = tGCHandle.Target as IScanProgressListenerProxy;
    }
    if (target != null) {
      // The update is wrapped without ownership, so native code keeps its object and the wrapper
      // never frees it.
      target.onScanProgress((new ScanProgressUpdateProxy(scanProgressUpdate, false)));
    }
  }
}

}
