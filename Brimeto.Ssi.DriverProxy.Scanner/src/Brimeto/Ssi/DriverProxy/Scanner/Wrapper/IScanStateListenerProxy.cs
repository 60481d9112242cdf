/*
 * Lets managed code receive native scan-state callbacks. The public constructor creates a native
 * object and roots this wrapper with a GCHandle. Only when a subclass overrides
 * onScanStateChange(ScanStateUpdateProxy) is the native address recorded in the static handleMap.
 * Native code calls back through the static swigDelegate0, which looks the address up in handleMap
 * and invokes the override. Dispose deletes an owned native object, removes its map entry and
 * frees the GCHandle.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class IScanStateListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// A normal GCHandle that roots this object. The finalizer cannot run while it is allocated, so a
  /// listener becomes collectable only after Dispose frees it.
  /// </summary>
  private GCHandle newGCHandle;
  /// <summary>
  /// The first argument is the listener's native address, which SwigDirectorScanStateChange uses as
  /// the handleMap key.
  /// </summary>
  public delegate void SwigDelegateIScanStateListenerProxy_0(IntPtr intPtr, IntPtr scanStateUpdate);

  internal IScanStateListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(IScanStateListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IScanStateListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          ScannerPInvoke.CSharpDeleteIScanStateListenerProxy(swigCPtr);
          // Once the entry is removed, a callback carrying this address returns without reaching
          // any managed object.
          DirectorMapRemove();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      if (newGCHandle.IsAllocated) {
        newGCHandle.Free();
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool r = false;

    IScanStateListenerProxy p = obj as IScanStateListenerProxy;

    if (p != null) {
        r = (((IScanStateListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    }

    return r;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Subclasses override this to handle updates; the base body only forwards the update back to
  /// native code.
  /// </summary>
  public virtual void onScanStateChange(ScanStateUpdateProxy scanStateUpdate) {
    ScannerPInvoke.CSharpIScanStateListenerProxyOnScanStateChange(swigCPtr, ScanStateUpdateProxy.GetHandle(scanStateUpdate));
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }

  /// <summary>
  /// The native object exists before the pending check runs. If that check throws,
  /// SwigDirectorConnect is skipped and no GCHandle is allocated.
  /// </summary>
  public IScanStateListenerProxy() : this(ScannerPInvoke.CSharpNewIScanStateListenerProxy(), true) {
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    GCHandle newGCHandle = GCHandle.Alloc(this);
    this.newGCHandle = newGCHandle;
    
    // Only overriding subclasses are registered. For any other listener, dispatched callbacks find
    // no map entry and return early.
    if (SwigDerivedClassHasMethod("onScanStateChange", swigMethodTypes0)) {
      lock(handleMap) {
        handleMap.Add(swigCPtr.Handle, this.newGCHandle);
      }
    }
    
    // Every instance passes the same static delegate. The static field keeps that delegate alive
    // for as long as native code may call it.
    ScannerPInvoke.CSharpIScanStateListenerProxyDirectorConnect(swigCPtr, swigDelegate0);
  }

  private void DirectorMapRemove()
  {
     lock(handleMap) {
        handleMap.Remove(swigCPtr.Handle);
    }
  }

  /// <summary>
  /// Scans public and non-public instance methods for an exact parameter-type match. It returns
  /// true only when the match is declared on a subclass.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo baseMethodInfo = null;
    System.Reflection.MethodInfo[] methods = this.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    foreach (System.Reflection.MethodInfo mi in methods) {
      if (mi.Name != methodName) continue;
      System.Reflection.ParameterInfo[] methodParameters = mi.GetParameters();
      if ((methodParameters == null) || (methodParameters.Length != methodTypes.Length)) continue;
      bool equalTypeParms = true;
      for (int j = 0; j < methodParameters.Length; ++j) {
        if (methodParameters[j].ParameterType != methodTypes[j]) {
          equalTypeParms = false;
          break;
        }
      }
      if (equalTypeParms) {
        baseMethodInfo = mi;
        break;
      }
    }
    // True only when the match is declared on a subclass, not on this type itself.
    return ((baseMethodInfo != null) && baseMethodInfo.DeclaringType.IsSubclassOf(typeof(IScanStateListenerProxy)));
  }

  private static SwigDelegateIScanStateListenerProxy_0 swigDelegate0 = new SwigDelegateIScanStateListenerProxy_0(SwigDirectorScanStateChange);
  private static System.Type[] swigMethodTypes0 = new Type[] { typeof(ScanStateUpdateProxy) };

  /// <summary>
  /// Shared by all listeners, keyed by native address, and guarded by locking on itself.
  /// </summary>
  private static Dictionary<IntPtr, GCHandle> handleMap = new Dictionary<IntPtr, GCHandle>();

  private static void SwigDirectorScanStateChange(IntPtr intPtr, IntPtr scanStateUpdate) {
    IScanStateListenerProxy target;
    lock (handleMap) {
      GCHandle gch;
      if (!handleMap.TryGetValue(intPtr, out gch)) return;
      target = (IScanStateListenerProxy)(gch.Target);
    }
    // The update is wrapped without ownership, so disposing it inside the handler does not delete
    // the native update.
    target.onScanStateChange(new ScanStateUpdateProxy(scanStateUpdate, false));
  }
}

}
