/*
 * Lets managed code receive search progress callbacks from native code by subclassing and
 * overriding searchProgressChanged. The public constructor creates a native listener.
 * SwigDirectorConnect then registers a weak handle in the static swigDelegates map, keyed by the
 * native pointer, if a subclass overrides the method, and it always passes the one static callback
 * to native code. When native code calls back, SwigDirectorsearchProgressChanged looks up the
 * pointer and forwards a non-owning event wrapper to the override. Dispose deletes an owned native
 * listener and removes its map entry.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchProgressListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  private GCHandle swigGCHandle;

  internal ISearchProgressListenerProxy(nint cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ISearchProgressListenerProxy obj) {
    int num = (obj != null ? 0 : 1);
    if (num != 0) {
       return new HandleRef(null, IntPtr.Zero);
    };
    return obj.swigCPtr;
  }

  ~ISearchProgressListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Only an owning wrapper deletes the native listener and unregisters it. A wrapper built
        // with cMemoryOwn false leaves both untouched.
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchProgressListener(swigCPtr);
          SwigDirectorDisconnect();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool b;
    if (this == obj)
      b = true;
    else if(obj as ISearchProgressListenerProxy == null)
      b = false;
    else
      b = (((ISearchProgressListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return b;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void searchProgressChanged(SearchProgressEventProxy arg0) {
    // This base version calls the native listener's own implementation with the event's handle,
    // and any error recorded during that call is rethrown here.
    NativeBindings.ISearchProgressListener_searchProgressChanged(swigCPtr, SearchProgressEventProxy.GetHandle(arg0));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public ISearchProgressListenerProxy() : this(NativeBindings.new_ISearchProgressListener(), true) {
    // The check runs before connecting, so a failed native construction never adds this instance
    // to swigDelegates.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    // The handle is weak, so the map does not keep the listener alive. Once the listener is
    // collected, Target yields null and its callbacks are dropped.
    swigGCHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    // Example: a subclass overriding searchProgressChanged(SearchProgressEventProxy) is
    // registered, but a plain ISearchProgressListenerProxy is not, so native callbacks for it find
    // no entry.
    if(SwigDerivedClassHasMethod("searchProgressChanged", swigMethodTypes0)) {
      lock(swigDelegates) {
        swigDelegates.Add(swigCPtr.Handle, swigGCHandle);
      }
    }
    NativeBindings.ISearchProgressListener_director_connect(swigCPtr, swigDelegate0);
  }

  private void SwigDirectorDisconnect() {
    lock(swigDelegates) {
      swigDelegates.Remove(swigCPtr.Handle);
    }
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    var methods = GetType().GetMethods(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance);
    System.Reflection.MethodInfo methodInfo = null;
    foreach (var candidate in methods) {
      if (candidate.Name == methodName) {
        var parameters = candidate.GetParameters();
        if (parameters != null && parameters.Length == methodTypes.Length) {
          bool parametersMatch = true;
          for (int i = 0; i < parameters.Length && parametersMatch; i++) {
            if (parameters[i].ParameterType != methodTypes[i]) {
              parametersMatch = false;
            }
          }
          if (parametersMatch) {
            methodInfo = candidate;
            break;
          }
        }
      }
    }

    // A method found by name and exact parameter types counts only if it is declared on a
    // subclass.
    return methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(ISearchProgressListenerProxy));
  }

  private static void SwigDirectorsearchProgressChanged(IntPtr intPtr, IntPtr arg0) {
    GCHandle swigGCHandle;
    ISearchProgressListenerProxy target;
    lock(swigDelegates) {
      // Ignores a native call back for a listener that was never registered or was already
      // disposed.
      if (!swigDelegates.TryGetValue(intPtr, out swigGCHandle)) return;
      target = swigGCHandle.Target as ISearchProgressListenerProxy;
    }
    // The event wrapper is built with cMemoryOwn false, so disposing it does not delete the native
    // event passed in.
    target?.searchProgressChanged(new SearchProgressEventProxy(arg0, false));
  }

  /// <summary>
  /// Because it is static, this single delegate serves every instance and stays reachable for as
  /// long as native code holds it.
  /// </summary>
  private static SwigDelegateISearchProgressListenerProxy_0 swigDelegate0 = new SwigDelegateISearchProgressListenerProxy_0(SwigDirectorsearchProgressChanged);

  private static Type[] swigMethodTypes0 = new Type[] { typeof(SearchProgressEventProxy) };

  /// <summary>
  /// The map is shared by all instances, keyed by the native listener pointer, and every read and
  /// write locks on the map itself.
  /// </summary>
  private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> swigDelegates = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();
  public delegate void SwigDelegateISearchProgressListenerProxy_0(IntPtr intPtr, IntPtr arg0);
}
}
