/*
 * Wraps a native focus-state listener so managed code can both call it and, through a subclass,
 * receive its callbacks. The public constructor creates and owns the native object. It then
 * connects a director, but only when a subclass overrides focusStateChanged. Connecting records a
 * weak handle in the static swigHandles map and hands the native side one shared static delegate.
 * Native callbacks enter SwigDirectorFocusStateChanged, which finds the object by its native
 * pointer and calls its override; Dispose deletes an owned native object and removes the map
 * entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
using static Brimeto.Ssi.DriverProxy.Vision.Wrapper.VisionNative;

public class IFocusStateChangedListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  private GCHandle swigGCHandle;
  /// <summary>
  /// Kept in a static field so the delegate handed to native code stays reachable for as long as
  /// the type is loaded; every connected instance shares this one delegate.
  /// </summary>
  private static SwigDelegateIFocusStateChangedListenerProxy_0 swigDelegate0 = new SwigDelegateIFocusStateChangedListenerProxy_0(SwigDirectorFocusStateChanged);
  private static Type[] swigMethodTypes0 = new Type[] { typeof(FocusStateChangedEventProxy) };
  /// <summary>
  /// Maps each connected native pointer to its weak handle; registration, lookup and removal all
  /// lock this dictionary before touching it.
  /// </summary>
  private static Dictionary<IntPtr, GCHandle> swigHandles = new Dictionary<IntPtr, GCHandle>();

  public delegate void SwigDelegateIFocusStateChangedListenerProxy_0(IntPtr intPtr, IntPtr arg0);

  internal IFocusStateChangedListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IFocusStateChangedListenerProxy obj) {
    switch (obj != null ? 0 : 1) {
      case 0: return obj.swigCPtr;
      default: return new HandleRef(null, IntPtr.Zero);
    }
  }
  
  ~IFocusStateChangedListenerProxy() {
    Dispose();
  }
  
  /// <summary>
  /// Deletes the native object only when this wrapper owns it, clearing the flag first so a later
  /// call or the finalizer does not delete it twice. The loop body runs at most once, and a
  /// non-owning wrapper just forgets its pointer.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      while (swigCPtr.Handle != IntPtr.Zero) {
        switch (swigCMemOwn ? 0 : 1) {
          case 0:
            swigCMemOwn = false;
            CSharp_delete_IFocusStateChangedListenerProxy(swigCPtr);
            RemoveDirectorHandle();
            break;
        }
        break;
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }
  
  public override bool Equals(Object obj) {
    switch (((obj is IFocusStateChangedListenerProxy) && (((IFocusStateChangedListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64())) ? 0 : 1) {
      default: return true;
      case 1: return false;
    }
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
  
  public virtual void focusStateChanged(FocusStateChangedEventProxy arg0) {
    CSharp_IFocusStateChangedListenerProxy_focusStateChanged(swigCPtr, FocusStateChangedEventProxy.GetHandle(arg0));
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
  }
  
  /// <summary>
  /// Pending native exceptions are rethrown before the director is connected, so a failed
  /// construction registers nothing in swigHandles.
  /// </summary>
  public IFocusStateChangedListenerProxy() : this(CSharp_new_IFocusStateChangedListenerProxy(), true) {
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
    SwigDirectorConnect();
  }
  
  private void SwigDirectorConnect() {
    // A weak handle, so the map entry does not keep this object alive; once the object is
    // collected its Target is null and callbacks to it are skipped.
    swigGCHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    // Example: a subclass overriding focusStateChanged(FocusStateChangedEventProxy) is registered
    // and connected, while a plain IFocusStateChangedListenerProxy is not, so native calls are not
    // routed back into managed code for it.
    switch (SwigDerivedClassHasMethod("focusStateChanged", swigMethodTypes0) ? 0 : 1) {
      case 0:
        lock (swigHandles) {
          swigHandles.Add(swigCPtr.Handle, swigGCHandle);
        }
        CSharp_IFocusStateChangedListenerProxy_director_connect(swigCPtr, swigDelegate0);
        break;
    }
  }
  
  private void RemoveDirectorHandle() {
    lock (swigHandles) {
      swigHandles.Remove(swigCPtr.Handle);
    }
  }

  private bool SwigDerivedClassHasMethod(String methodName, Type[] methodTypes) {
    MethodInfo methodFound = null;
    MethodInfo[] methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    for (int i = 0; i < methods.Length && methodFound == null; i++) {
      MethodInfo methodInfo = methods[i];
      if (methodInfo.Name != methodName) {
        continue;
      }
      ParameterInfo[] parameters = methodInfo.GetParameters();
      if (parameters == null || parameters.Length != methodTypes.Length) {
        continue;
      }
      bool methodMatches = true;
      for (int t = 0; t < parameters.Length; t++) {
        if (parameters[t].ParameterType != methodTypes[t]) {
          methodMatches = false;
          break;
        }
      }
      if (methodMatches) {
        methodFound = methodInfo;
      }
    }
    // Only a match declared in a subclass counts.
    return (methodFound != null) && methodFound.DeclaringType.IsSubclassOf(typeof(IFocusStateChangedListenerProxy));
  }

  /// <summary>
  /// Native entry point: cPtr identifies the listener and arg0 the event, which is wrapped with
  /// cMemoryOwn false so the wrapper does not take ownership of it.
  /// </summary>
  private static void SwigDirectorFocusStateChanged(IntPtr cPtr, IntPtr arg0) {
    IFocusStateChangedListenerProxy target;
    lock (swigHandles) {
      GCHandle handle = swigHandles[cPtr];
      target = (IFocusStateChangedListenerProxy)handle.Target;
    }
    if (target != null) {
      target.focusStateChanged(new FocusStateChangedEventProxy(arg0, false));
    }
  }
}

}
