/*
 * Lets managed code receive target-changed callbacks from native code: the public constructor
 * creates a native listener and connects one static callback delegate to it. Each instance
 * registers a weak GCHandle to itself in a static dictionary keyed by its native address, but only
 * when a derived class overrides targetChanged; the static callback looks up that handle and
 * forwards to the instance's virtual targetChanged. Disposing an owned listener deletes the native
 * object and removes the dictionary entry, after which callbacks for that address are ignored. The
 * weak handle means the dictionary alone does not keep a listener alive.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial class ITargetChangedListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// Weak handle to this instance, stored in the dictionary only when targetChanged is overridden.
  /// </summary>
  private GCHandle swigDelegateTargetChangedListenerProxy_0;

  /// <summary>
  /// Wraps an existing pointer without connecting the director, so the static callback has no entry
  /// for this wrapper.
  /// </summary>
  internal ITargetChangedListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITargetChangedListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITargetChangedListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITargetChangedListenerProxy(swigCPtr);
          // Removing the entry after the delete means callbacks for this address are dropped from
          // now on; only owned listeners disconnect.
          SwigDirectorDisconnect();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ITargetChangedListenerProxy) {
      return ((ITargetChangedListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void targetChanged(TargetChangedEventProxy arg0) {
    NativeBindings.ITargetChangedListenerProxy_targetChanged(swigCPtr, TargetChangedEventProxy.GetCPtr(arg0));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The pending-exception check runs before connecting, so a failed native creation never
  /// registers a handle.
  /// </summary>
  public ITargetChangedListenerProxy() : this(NativeBindings.new_ITargetChangedListenerProxy(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }

  /// <summary>
  /// Reports whether the runtime type declares an override of methodName with these parameter types
  /// relative to ITargetChangedListenerProxy.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, global::System.Type[] methodTypes) {
    return Brimeto.Ssi.DriverProxy.Common.Wrapper.SwigDirector.DerivedClassHasMethod(this, typeof(ITargetChangedListenerProxy), methodName, methodTypes);
  }

  private void SwigDirectorConnect() {
    swigDelegateTargetChangedListenerProxy_0 = GCHandle.Alloc(this, GCHandleType.Weak);
    // Only overriding subclasses are registered; a plain instance gets no entry, so the static
    // callback returns early for it.
    if (SwigDerivedClassHasMethod("targetChanged", swigMethodTypes0)) {
      lock(TargetChangedListenerProxyDelegate0) {
        TargetChangedListenerProxyDelegate0.Add(swigCPtr.Handle, swigDelegateTargetChangedListenerProxy_0);
      }
    }
    // Connecting happens whether or not the method is overridden, passing the shared static
    // delegate.
    NativeBindings.ITargetChangedListenerProxy_director_connect(swigCPtr, ITargetChangedListenerProxyswigDelegate0);
  }

  private void SwigDirectorDisconnect() {
    lock(TargetChangedListenerProxyDelegate0) {
      TargetChangedListenerProxyDelegate0.Remove(swigCPtr.Handle);
    }
  }

    public delegate void TargetChangedCallback(IntPtr intPtr, IntPtr arg0);

  /// <summary>
  /// Held in a static field so the delegate given to native code stays reachable and is not
  /// collected while native code may call it.
  /// </summary>
  private static TargetChangedCallback ITargetChangedListenerProxyswigDelegate0 = new TargetChangedCallback(SwigDirectorTargetChanged);

  private static Type[] swigMethodTypes0 = new Type[] { typeof(TargetChangedEventProxy) };
  /// <summary>
  /// Shared by all instances and guarded by locking on the dictionary itself, both here and in
  /// connect and disconnect.
  /// </summary>
  private static Dictionary<IntPtr, GCHandle> TargetChangedListenerProxyDelegate0 = new Dictionary<IntPtr, GCHandle>();

  private static void SwigDirectorTargetChanged(IntPtr intPtr, IntPtr arg0) {
    ITargetChangedListenerProxy target;
    lock(TargetChangedListenerProxyDelegate0) {
      // Ignores the event if the pointer was never registered or has been disconnected.
      GCHandle gch;
      if (!TargetChangedListenerProxyDelegate0.TryGetValue(intPtr, out gch)) return;
      target = gch.Target as ITargetChangedListenerProxy;
    }
    // The weak target is null once the listener has been collected, so the event is dropped.
    if (target == null) return;
    // Called outside the lock so a slow handler does not block other listeners registering or
    // disposing; the event wrapper is non-owning, so it never deletes the native event.
    target.targetChanged(new TargetChangedEventProxy(arg0, false));
  }

}

}
