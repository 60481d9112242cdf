/*
 * Lets managed code receive data-update callbacks from native code by pairing a native listener
 * with this proxy. The public constructor builds a native listener and connects a static delegate
 * to it. When native code calls back, the delegate finds the managed instance by native pointer in
 * a shared static dictionary and calls its onDataUpdate. Only instances whose subclass overrides
 * onDataUpdate are entered in the dictionary, and the entries hold weak handles, so a collected
 * listener is skipped. Dispose deletes an owned native listener and removes its entry.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class IDataListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// Weak handle to this instance, stored in the shared dictionary so that registration does not
  /// keep the listener alive.
  /// </summary>
  private GCHandle swigGCHandle;

  internal IDataListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetListenerHandle(IDataListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

 ~IDataListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IDataListenerProxy(swigCPtr);
          // This must run before swigCPtr is cleared below, since the dictionary is keyed by the
          // current native handle.
          SwigDirectorDisconnect();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IDataListenerProxy)
      equal = (((IDataListenerProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual void onDataUpdate(DataUpdateProxy dataUpdate) {
    NativeBindings.IDataListenerProxy_onDataUpdate(swigCPtr, DataUpdateProxy.GetHandle(dataUpdate));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The native listener is created and owned here. The pending-exception check runs before
  /// connecting, so a failed creation never registers.
  /// </summary>
  public IDataListenerProxy() : this(NativeBindings.new_IDataListenerProxy(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    IDataListenerProxy obj = this;
    GCHandle thisHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    obj.swigGCHandle = thisHandle;
    // A plain IDataListenerProxy, or a subclass without an override, is not registered, so native
    // callbacks for it are ignored.
    if (SwigDerivedClassHasMethod("onDataUpdate", swigMethodTypes0)) {
      lock (swigMethodCallDictionary) {
        swigMethodCallDictionary.Add(swigCPtr.Handle, this.swigGCHandle);
      }
    }
    // The delegate lives in a static field, so it stays reachable for as long as native code may
    // call it.
    NativeBindings.IDataListenerProxy_director_connect(swigCPtr, swigDelegate0);
  }

  private void SwigDirectorDisconnect() {
    lock (swigMethodCallDictionary) {
      swigMethodCallDictionary.Remove(swigCPtr.Handle);
    }
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = null;
    // Matches both the name and the exact parameter types: onDataUpdate(DataUpdateProxy) matches,
    // but an overload with a different or extra parameter is skipped.
    foreach (System.Reflection.MethodInfo candidate in this.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)) {
      if (candidate.Name != methodName) continue;
      System.Reflection.ParameterInfo[] parameters = candidate.GetParameters();
      if (parameters == null || parameters.Length != methodTypes.Length) continue;
      bool matches = true;
      for (int i = 0; i < parameters.Length; i++) {
        if (parameters[i].ParameterType != methodTypes[i]) {
          matches = false;
          break;
        }
      }
      if (matches) {
        methodInfo = candidate;
        break;
      }
    }
    // Only a matching method declared on a subclass counts, not the base
    // declaration itself.
    bool hasDerivedMethod = methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(IDataListenerProxy));
    return hasDerivedMethod;
  }

  private static void SwigDirectorOnDataUpdate(IntPtr intPtr, IntPtr dataUpdate) {
    GCHandle thisHandle;
    IDataListenerProxy target;
    lock (swigMethodCallDictionary) {
      // An unregistered pointer is ignored, and so is a collected target, whose Target is null.
      if (!swigMethodCallDictionary.TryGetValue(intPtr, out thisHandle)) return;
      target = thisHandle.Target as IDataListenerProxy;
    }
    // The update is wrapped without ownership. The call is made after the lock is released, so a
    // slow handler does not hold up lookups for other callbacks.
    target?.onDataUpdate(new DataUpdateProxy(dataUpdate, false));
  }

  public delegate void SwigDelegateIDataListenerProxy_0(IntPtr intPtr, IntPtr dataUpdate);

  private static SwigDelegateIDataListenerProxy_0 swigDelegate0 = new SwigDelegateIDataListenerProxy_0(SwigDirectorOnDataUpdate);

  private static global::System.Type[] swigMethodTypes0 = new global::System.Type[] { typeof(DataUpdateProxy) };

  /// <summary>
  /// Shared by all instances; every access locks on the dictionary itself.
  /// </summary>
  private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> swigMethodCallDictionary = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();

}

}
