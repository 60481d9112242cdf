/*
 * Lets managed code act as a native listener object. The public constructor creates an owned
 * native object. If a subclass overrides observationTracked, the instance is registered in a
 * static map keyed by its native pointer, and the native side is handed a static callback. Native
 * calls arrive in SwigDirectorobservationTracked, which finds the instance and runs its override.
 * Calling observationTracked on a non-overriding instance forwards to the native method.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
public partial class ITrackingObservationsListenerProxy : global::System.IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for objects this wrapper must delete. The public constructor sets it, and the
  /// internal constructor takes it from the caller.
  /// </summary>
  protected bool swigCMemOwn;

  private GCHandle swigGCHandle;

  internal ITrackingObservationsListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITrackingObservationsListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITrackingObservationsListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITrackingObservationsListenerProxy(swigCPtr);
          SwigReleaseDirector();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (!(obj is ITrackingObservationsListenerProxy)) {
      return false;
    }
    ITrackingObservationsListenerProxy instance = (ITrackingObservationsListenerProxy)obj;
      equal = (this.swigCPtr.Handle.ToInt64() == instance.swigCPtr.Handle.ToInt64());
  return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public  delegate void SwigDelegateITrackingObservationsListenerProxy_0(IntPtr intPtr, IntPtr arg0);

  /// <summary>
  /// Held in a static field so the delegate handed to the native side is never collected while
  /// native code may still call it.
  /// </summary>
  private static SwigDelegateITrackingObservationsListenerProxy_0 SwigDelegateITrackingObservationsListenerProxy_0SwigStatic = new SwigDelegateITrackingObservationsListenerProxy_0(SwigDirectorobservationTracked);

  private static global::System.Type[] SwigDelegateITrackingObservationsListenerProxy_0_types = new global::System.Type[]{ typeof(TrackingObservationsEventProxy) };

  /// <summary>
  /// Shared by every instance and guarded by locking on itself. It maps a native pointer to the GC
  /// handle of the managed listener that overrides the callback.
  /// </summary>
  private static global::System.Collections.Generic.Dictionary<IntPtr, GCHandle> swigMethodTypes = new global::System.Collections.Generic.Dictionary<IntPtr, GCHandle>();

  public virtual void observationTracked(TrackingObservationsEventProxy arg0) {
    HandleRef arg0Object = TrackingObservationsEventProxy.GetTrackingObservationsHandle(arg0);
    NativeBindings.ITrackingObservationsListenerProxy_observationTracked(swigCPtr, arg0Object);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }



  public ITrackingObservationsListenerProxy() : this(NativeBindings.new_ITrackingObservationsListenerProxy(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }


  private bool SwigDerivedClassHasMethod(string methodName, global::System.Type[] methodTypes) {
    return Brimeto.Ssi.DriverProxy.Common.Wrapper.SwigDirector.DerivedClassHasMethod(this, typeof(ITrackingObservationsListenerProxy), methodName, methodTypes);
  }

  private void SwigDirectorConnect() {
    // A normal GCHandle keeps this instance reachable until SwigReleaseDirector frees it, so the
    // finalizer cannot run before then. Add throws if the same native pointer is registered twice.
    GCHandle gch = GCHandle.Alloc(this);
      swigGCHandle = gch;
    bool methodOverriden = SwigDerivedClassHasMethod("observationTracked", SwigDelegateITrackingObservationsListenerProxy_0_types);
    if (methodOverriden) {
      lock (swigMethodTypes) {
        swigMethodTypes.Add(swigCPtr.Handle, swigGCHandle);
      }
      NativeBindings.ITrackingObservationsListenerProxy_director_connect(swigCPtr, SwigDelegateITrackingObservationsListenerProxy_0SwigStatic);
    }
  }

  private void SwigReleaseDirector() {
    lock (swigMethodTypes) {
      // Both removing the entry and freeing the handle happen under the lock. IsAllocated stops a
      // second free from throwing.
      swigMethodTypes.Remove(swigCPtr.Handle);
      if (swigGCHandle.IsAllocated) {
        swigGCHandle.Free();
      }
    }
  }

  private static void SwigDirectorobservationTracked(IntPtr intPtr, IntPtr arg0) {
    GCHandle handle;
    ITrackingObservationsListenerProxy target;
    lock (swigMethodTypes) {
        handle = swigMethodTypes[intPtr];
        target = (ITrackingObservationsListenerProxy)handle.Target;
    }
    // The event wrapper does not own its pointer. The override runs after the shared lock is
    // released.
    target.observationTracked(new TrackingObservationsEventProxy(arg0, false));
  }
}
}
