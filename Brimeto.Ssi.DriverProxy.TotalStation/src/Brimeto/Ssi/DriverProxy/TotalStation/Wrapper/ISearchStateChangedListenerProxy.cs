/*
 * Lets managed code receive search state change callbacks from native code by subclassing and
 * overriding searchStateChanged. Construction through the public constructor creates and owns a
 * native listener. SwigDirectorConnect then stores a weak handle in the static swigDelegates map
 * under the native pointer, but only for overriding subclasses, and it hands one static callback
 * to native code. Callbacks go through SwigDirectorsearchStateChanged, which resolves the pointer
 * to the managed instance and forwards a non-owning event wrapper. Dispose deletes an owned native
 * listener and drops its map entry.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

public class ISearchStateChangedListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  private GCHandle swigGCHandle;

  internal ISearchStateChangedListenerProxy(nint cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ISearchStateChangedListenerProxy obj) {
    // A null listener becomes a zero handle, so the native side sees a null pointer.
    int num = (obj != null ? 0 : 1);
    if (num != 0) {
       return new HandleRef(null, IntPtr.Zero);
    };
    return obj.swigCPtr;
  }

  ~ISearchStateChangedListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // A non-owning wrapper skips both the native delete and removal from swigDelegates, and
        // only clears its own handle.
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISearchStateChangedListener(swigCPtr);
          // Removal is keyed by swigCPtr.Handle, which still holds the native address at this
          // point, because the handle is reset only afterwards.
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
    else if(obj as ISearchStateChangedListenerProxy == null)
      b = false;
    else
      b = (((ISearchStateChangedListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return b;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void searchStateChanged(SearchStateChangedEventProxy arg0) {
    // The base version forwards the event handle to the native listener. An error set during the
    // native call is rethrown after it returns.
    NativeBindings.ISearchStateChangedListener_searchStateChanged(swigCPtr, SearchStateChangedEventProxy.GetHandle(arg0));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public ISearchStateChangedListenerProxy() : this(NativeBindings.new_ISearchStateChangedListener(), true) {
    // Connecting happens only after this check passes, so an instance whose native construction
    // failed is never registered.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    // The handle is weak, so registration does not keep the listener from being collected. A
    // collected listener's callbacks reach a null Target and do nothing.
    swigGCHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    // For example, a subclass overriding searchStateChanged(SearchStateChangedEventProxy) gets a
    // map entry. A direct ISearchStateChangedListenerProxy instance gets none, so its callbacks
    // return early.
    if(SwigDerivedClassHasMethod("searchStateChanged", swigMethodTypes0)) {
      lock(swigDelegates) {
        swigDelegates.Add(swigCPtr.Handle, swigGCHandle);
      }
    }
    NativeBindings.ISearchStateChangedListener_director_connect(swigCPtr, swigDelegate0);
  }

  private void SwigDirectorDisconnect() {
    lock(swigDelegates) {
      swigDelegates.Remove(swigCPtr.Handle);
    }
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    // The search covers public and non-public instance methods, inherited ones included, so an
    // override is found however deep the subclass sits.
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

    // Match by name and exact parameter types, then require a declaring type strictly below this
    // class.
    return methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(ISearchStateChangedListenerProxy));
  }

  private static void SwigDirectorsearchStateChanged(IntPtr intPtr, IntPtr arg0) {
    GCHandle swigGCHandle;
    ISearchStateChangedListenerProxy target;
    lock(swigDelegates) {
      // Ignores a native call back for an unregistered or disposed listener.
      if (!swigDelegates.TryGetValue(intPtr, out swigGCHandle)) return;
      // The handle is read inside the lock, and the managed method is called outside it, so a
      // long-running override does not block other registrations.
      target = swigGCHandle.Target as ISearchStateChangedListenerProxy;
    }
    // The event wrapper does not own the native event, so its disposal does not delete memory that
    // native code still manages.
    target?.searchStateChanged(new SearchStateChangedEventProxy(arg0, false));
  }

  /// <summary>
  /// Being static, this single delegate serves every instance and stays reachable while native code
  /// may call it.
  /// </summary>
  private static SwigDelegateISearchStateChangedListenerProxy_0 swigDelegate0 = new SwigDelegateISearchStateChangedListenerProxy_0(SwigDirectorsearchStateChanged);

  private static Type[] swigMethodTypes0 = new Type[] { typeof(SearchStateChangedEventProxy) };

  /// <summary>
  /// One map serves all instances. It is keyed by native listener pointer and is accessed only
  /// under a lock on itself.
  /// </summary>
  private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> swigDelegates = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();
  public delegate void SwigDelegateISearchStateChangedListenerProxy_0(IntPtr intPtr, IntPtr arg0);
}
}
