/*
 * Wraps a native listener for turning-state changes and lets managed subclasses receive its
 * callbacks from native code. The public constructor creates an owned native listener and
 * registers it. Registration stores a weak GCHandle in a static table keyed by the native pointer.
 * It connects a static delegate to the native side only if the runtime type overrides
 * onTurningStateChanged. When native code fires, SwigDirectorOnTurningStateChanged finds the
 * wrapper by pointer and calls its override.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ITurningStateChangedListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// Allocated only by Register; wrappers made through the internal constructor leave it
  /// unallocated, which Unregister tolerates.
  /// </summary>
  private GCHandle gcHandle;

  internal ITurningStateChangedListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ITurningStateChangedListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurningStateChangedListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurningStateChangedListenerProxy(swigCPtr);
          // Runs only for owned listeners, and before the handle is reset, so Unregister can still
          // use the pointer as its table key.
          Unregister();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITurningStateChangedListenerProxy) {
      HandleRef otherHandleRef = ((ITurningStateChangedListenerProxy)obj).swigCPtr; 
      if (this.swigCPtr.Handle.ToInt64() ==  otherHandleRef.Handle.ToInt64())
        equal = true;
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void onTurningStateChanged(TurningStateChangedEventProxy turningStateChangedEvent) {
    // Base behaviour forwards to the native listener; subclasses override this to receive events.
    NativeBindings.ITurningStateChangedListenerProxy_onTurningStateChanged(swigCPtr, TurningStateChangedEventProxy.GetHandle(turningStateChangedEvent));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Creates and owns a new native listener; registration follows the exception check so a failed
  /// creation is never added to the table.
  /// </summary>
  public ITurningStateChangedListenerProxy() : this(NativeBindings.new_ITurningStateChangedListenerProxy(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    Register();
  }

  public delegate void SwigDelegateITurningStateChangedListenerProxy_0(IntPtr intPtr, IntPtr turningStateChangedEvent);

  /// <summary>
  /// Held in a static field so the delegate stays reachable for as long as native code may call it.
  /// </summary>
  private static SwigDelegateITurningStateChangedListenerProxy_0 ITurningStateChangedListenerProxySwigDelegate0 = new SwigDelegateITurningStateChangedListenerProxy_0(SwigDirectorOnTurningStateChanged);
  /// <summary>
  /// Signature used to find an override of onTurningStateChanged.
  /// </summary>
  private static Type[] methodTypes1 = { typeof(TurningStateChangedEventProxy) };
  private void Register() {
    // Tracks the managed object without keeping it alive so the callback can find it; only objects
    // whose type overrides the callback are added to the table.
    GCHandle h = GCHandle.Alloc(this, GCHandleType.WeakTrackResurrection);
    gcHandle = h;
    if (SwigDerivedClassHasMethod("onTurningStateChanged", methodTypes1)) {
      lock (gcHandles) {
        gcHandles.Add(swigCPtr.Handle, gcHandle);
      }
      NativeBindings.ITurningStateChangedListenerProxy_director_connect(swigCPtr, ITurningStateChangedListenerProxySwigDelegate0);
    }
  }

  /// <summary>
  /// Shared by all listeners and read by the callback; it is touched only under its own lock.
  /// </summary>
  private static Dictionary<IntPtr, GCHandle> gcHandles = new Dictionary<IntPtr, GCHandle>();

  private void Unregister() {
    lock (gcHandles) {
      gcHandles.Remove(swigCPtr.Handle);
    }
    if (gcHandle.IsAllocated) gcHandle.Free();
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    // Searches public and non-public instance methods of the runtime type by name and exact
    // parameter types.
    System.Reflection.MethodInfo[] methodInfos = this.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    System.Reflection.MethodInfo methodInfo = null;
    foreach (System.Reflection.MethodInfo candidate in methodInfos) {
      if (candidate.Name != methodName)
        continue;
      System.Reflection.ParameterInfo[] parameters = candidate.GetParameters();
      if (parameters == null || parameters.Length != methodTypes.Length)
        continue;
      bool parametersMatch = true;
      for (int i = 0; i < parameters.Length; i++) {
        if (parameters[i].ParameterType != methodTypes[i]) {
          parametersMatch = false;
          break;
        }
      }
      if (parametersMatch) {
        methodInfo = candidate;
        break;
      }
    }
    // With class MyListener overriding the callback, DeclaringType is MyListener and the result is
    // true; for a plain instance DeclaringType is the proxy itself, IsSubclassOf returns false,
    // and nothing is connected.
    return methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(ITurningStateChangedListenerProxy));
  }

  private static void SwigDirectorOnTurningStateChanged(IntPtr intPtr, IntPtr turningStateChangedEvent) {
    GCHandle h;
    ITurningStateChangedListenerProxy target;
    lock (gcHandles) {
      // The indexer throws KeyNotFoundException if the pointer was never added or has already been
      // removed.
      h = gcHandles[intPtr];
      target = (ITurningStateChangedListenerProxy)h.Target;
    }
    // The event is wrapped without ownership, so disposing it leaves the native event alive.
    target.onTurningStateChanged(new TurningStateChangedEventProxy(turningStateChangedEvent, false));
  }

}

}
