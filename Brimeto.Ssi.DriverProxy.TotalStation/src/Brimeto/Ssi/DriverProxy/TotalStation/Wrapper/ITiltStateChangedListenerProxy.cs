/*
 * Lets managed code receive tilt state change notifications from native code, and also call the
 * native listener directly. The public constructor creates a native listener. SwigDirectorConnect
 * then pins this instance with a GC handle, registers it in a static map keyed by its native
 * pointer when a subclass overrides tiltStateChanged, and hands native code one shared static
 * delegate. When native code fires, that delegate looks up the pointer in the map and calls the
 * managed override. Dispose deletes an owned native listener, drops its map entry and frees the GC
 * handle, so the instance can then be collected.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class ITiltStateChangedListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper created the native listener and must delete it; the public
  /// constructor sets it.
  /// </summary>
  protected bool swigCMemOwn;

  internal ITiltStateChangedListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetListenerHandle(ITiltStateChangedListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITiltStateChangedListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        NativeBindings.delete_ITiltStateChangedListenerProxy(swigCPtr);
        // The map entry is removed only on the owning path, after the native delete, so later
        // callbacks for this pointer are ignored.
        RemoveCallbacks();
      }
      // Freed whether or not this wrapper owned the memory; the IsAllocated check covers instances
      // built by the internal constructor, which never allocate a handle.
      if (swigGCHandle.IsAllocated) {
        swigGCHandle.Free();
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITiltStateChangedListenerProxy) {
      ITiltStateChangedListenerProxy ilsObj = (ITiltStateChangedListenerProxy)obj;
      equal = (ilsObj.swigCPtr.Handle == this.swigCPtr.Handle);
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual void tiltStateChanged(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.TiltStateChangedEventProxy tiltStateChangedEvent) {
    // The base version forwards to the native listener; a subclass overrides it to receive events
    // through the callback.
    NativeBindings.ITiltStateChangedListenerProxy_tiltStateChanged(swigCPtr, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.TiltStateChangedEventProxy.GetTiltStateChangedHandle(tiltStateChangedEvent));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public ITiltStateChangedListenerProxy() : this(NativeBindings.new_ITiltStateChangedListenerProxy(), true) {
    // Throws before connecting if native construction failed, so in that case no GC handle or map
    // entry is created.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
	  ITiltStateChangedListenerProxy instance = this;
	  {
	    // The GC handle keeps this instance reachable from the static map while native code may
	    // still call back. It is freed in Dispose.
	    GCHandle gch = GCHandle.Alloc(instance);
	    instance.swigGCHandle = gch;
	  }
	  // Without an override nothing is added to the map, and the invoker drops native callbacks
	  // for this instance.
	  if (SwigDerivedClassHasMethod("tiltStateChanged", swigMethodTypes0)) {
	    lock(cachedCallbackMethodsDictionary) {
	      // Add throws if the same native pointer is already registered.
	      cachedCallbackMethodsDictionary.Add(swigCPtr.Handle, swigGCHandle);
	    }
	  }
	  NativeBindings.ITiltStateChangedListenerProxy_director_connect(swigCPtr, swigDelegateITiltStateChangedListenerProxy_0);
  }

  private void RemoveCallbacks() {
    lock(cachedCallbackMethodsDictionary) {
      cachedCallbackMethodsDictionary.Remove(swigCPtr.Handle);
    }
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
	  System.Reflection.MethodInfo methodInfo = null;
	  System.Reflection.MethodInfo[] methodInfos = this.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
	  // The loop stops at the first method whose name and parameter types both match.
	  for (int i = 0; i < methodInfos.Length && methodInfo == null; ++i) {
	    System.Reflection.MethodInfo mInfo = methodInfos[i];
	    if (mInfo.Name == methodName) {
	      System.Reflection.ParameterInfo[] methodParams = mInfo.GetParameters();
	      if (methodParams != null && methodParams.Length == methodTypes.Length) {
	        bool match = true;
	        for (int j = 0; j < methodParams.Length && match; ++j) {
            if (methodParams[j].ParameterType != methodTypes[j])
              match = false;
	        }
	        if (match)
	          methodInfo = mInfo;
	      }
	    }
	  }
	  // Matches by name and exact parameter types. The declaring type must be a subclass of this
	  // class.
	  return methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(ITiltStateChangedListenerProxy));
  }

  private static void SwigDirectorInvokeITiltStateChangedListenerProxy_tiltStateChanged(IntPtr intPtr, IntPtr tiltStateChangedEvent) {
    GCHandle gch = new GCHandle();
    ITiltStateChangedListenerProxy target;
    lock(cachedCallbackMethodsDictionary) {
      // A missing entry is ignored, for example after RemoveCallbacks or when no override was
      // found. The callback runs after the global lock is released.
      if (!cachedCallbackMethodsDictionary.TryGetValue(intPtr, out gch)) return;
      target = (ITiltStateChangedListenerProxy)gch.Target;
    }
    // The target is resolved under the lock but called outside it.
    target.tiltStateChanged(new Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.TiltStateChangedEventProxy(tiltStateChangedEvent, false));
  }

  public delegate void SwigDelegateITiltStateChangedListenerProxy_0(IntPtr intPtr, IntPtr tiltStateChangedEvent);

  /// <summary>
  /// Held in a static field so the delegate passed to native code is not collected while native
  /// code can still call it.
  /// </summary>
  private static SwigDelegateITiltStateChangedListenerProxy_0 swigDelegateITiltStateChangedListenerProxy_0 = new SwigDelegateITiltStateChangedListenerProxy_0(SwigDirectorInvokeITiltStateChangedListenerProxy_tiltStateChanged);

  private GCHandle swigGCHandle;

  /// <summary>
  /// The exact parameter list that SwigDerivedClassHasMethod requires for a tiltStateChanged
  /// override.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.TiltStateChangedEventProxy) };

  /// <summary>
  /// Shared by all instances and guarded by locking the dictionary itself; the keys are native
  /// listener pointers.
  /// </summary>
  private static Dictionary<IntPtr, GCHandle> cachedCallbackMethodsDictionary = new Dictionary<IntPtr, GCHandle>();
}

}
