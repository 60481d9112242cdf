/*
 * Lets native code deliver search-observation events to C# handlers. The public constructor
 * creates an owned native listener and connects a static callback. When native code fires the
 * event, that callback finds the C# object by its native pointer in a shared dictionary and calls
 * its observationSearch, so a subclass override handles it. Only instances whose class declares
 * its own observationSearch are entered in the dictionary. Disposing an owned instance deletes the
 * native listener, removes its dictionary entry and frees its GCHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ISearchObservationsListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// Handle that keeps this object reachable while native code may call back into it; it is freed
  /// on disconnect.
  /// </summary>
  private GCHandle swigDelegate0;
  public delegate void SwigDelegateISearchObservationsListenerProxy_0(IntPtr intPtr, IntPtr arg0);
  /// <summary>
  /// Static, so the delegate passed to native code stays alive for as long as the class is loaded.
  /// </summary>
  private static SwigDelegateISearchObservationsListenerProxy_0 swigDelegate0Instance = new SwigDelegateISearchObservationsListenerProxy_0(SwigDirectorobservationSearch);
  /// <summary>
  /// Signature used to find an observationSearch override by reflection.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(SearchObservationsEventProxy)};
  /// <summary>
  /// Maps a native listener pointer to its C# object; it is shared by all instances and the
  /// callback thread, so each access locks it.
  /// </summary>
  private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> swigDelegateMapping = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();

  internal ISearchObservationsListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ISearchObservationsListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISearchObservationsListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchObservationsListenerProxy(swigCPtr);
          // Runs before swigCPtr is zeroed below, because it removes the entry keyed by that
          // handle.
          SwigDirectorDisconnect();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    if (null == obj || !(obj is ISearchObservationsListenerProxy)) {
      return false;
    }
    return ((ISearchObservationsListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void observationSearch(SearchObservationsEventProxy arg0) {
    // Calls the native implementation; a null event becomes a zero pointer through GetCPtr.
    NativeBindings.ISearchObservationsListenerProxy_observationSearch(swigCPtr, SearchObservationsEventProxy.GetCPtr(arg0));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public ISearchObservationsListenerProxy() : this(NativeBindings.new_ISearchObservationsListenerProxy(), true) {
    // Checked before connecting, so a failed native creation throws without wiring callbacks.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    swigDelegate0 = GCHandle.Alloc(this);
    // For a class that does not override observationSearch, no entry is added, and the callback
    // finds nothing and returns.
    if (SwigDerivedClassHasMethod("observationSearch", swigMethodTypes0))
      lock (swigDelegateMapping) {
      swigDelegateMapping.Add(swigCPtr.Handle, swigDelegate0);
    }
    // The native side is connected either way; whether events reach C# depends only on the
    // dictionary entry.
    NativeBindings.ISearchObservationsListenerProxy_director_connect(swigCPtr, swigDelegate0Instance);
  }

  private void SwigDirectorDisconnect() {
    lock(swigDelegateMapping) {
      swigDelegateMapping.Remove(swigCPtr.Handle);
    }
    if (swigDelegate0.IsAllocated) swigDelegate0.Free();
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = null;
    // Non-public methods are included, so a non-public method with the same name and signature
    // also counts.
    System.Reflection.MethodInfo[] methodInfos = this.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

    // Narrow down by name.
    for (int i = 0; i < methodInfos.Length; i++) {
      if (methodInfos[i].Name == methodName) {
        // Narrow down by param types.
        System.Reflection.ParameterInfo[] parameterInfos = methodInfos[i].GetParameters();
        if (parameterInfos != null && parameterInfos.Length == methodTypes.Length) {
          bool paramsMatch = true;
          for (int j = 0; j < parameterInfos.Length; j++) {
            if (parameterInfos[j].ParameterType != methodTypes[j]) {
              paramsMatch = false;
              break;
            }
          }
          if (paramsMatch) {
            methodInfo = methodInfos[i];
            break;
          }
        }
      }
    }
    // Example: in a subclass MyListener that overrides observationSearch, DeclaringType is
    // MyListener, so the result is true. For a plain instance, DeclaringType is this class itself,
    // so the result is false.
    return (methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(ISearchObservationsListenerProxy)));
  }

  private static void SwigDirectorobservationSearch(IntPtr intPtr, IntPtr arg0) {
    ISearchObservationsListenerProxy obj = null;
    lock (swigDelegateMapping) {
      GCHandle handle;
      // A pointer with no entry means no registered handler, so the event is dropped.
      if (!swigDelegateMapping.TryGetValue(intPtr, out handle)) return;
      obj = (ISearchObservationsListenerProxy)handle.Target;
    }
    // The event wrapper is built as non-owning, so disposing it leaves the native event alone.
    // The handler runs after the mapping lock is released.
    obj.observationSearch(new SearchObservationsEventProxy(arg0, false));
  }

}

}
