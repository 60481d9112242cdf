/*
 * Wraps a native panorama status listener so that managed subclasses can receive its status change
 * callbacks. The parameterless constructor creates and owns a native listener, then registers the
 * instance in a static map keyed by its native address. It hands the native side one shared static
 * delegate, but only when a subclass overrides onPanoramaStatusChange. When native code calls
 * back, the static handler finds the instance by address through a weak handle and calls its
 * override with a non-owning event wrapper. Dispose deletes an owned native listener and removes
 * the map entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Reflection;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

  /// <summary>
  /// The callback interface for the callbacks of the Panorama update events.
  /// </summary>
  public class IPanoramaStatusListenerProxy : global::System.IDisposable {
    /// <summary>
    /// Native listener address; Dispose resets it to zero, after which calls pass a zero handle.
    /// </summary>
    private HandleRef swigCPtr;
    /// <summary>
    /// True when this wrapper must delete the native listener; Dispose clears it before deleting,
    /// so a later Dispose or the finalizer does not delete again.
    /// </summary>
    protected bool swigCMemOwn;

    public IPanoramaStatusListenerProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    public static HandleRef getCPtr(IPanoramaStatusListenerProxy obj) {
      // A null wrapper maps to a zero handle instead of throwing.
      return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) :
      obj.swigCPtr;
    }

    ~IPanoramaStatusListenerProxy() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != global::System.IntPtr.Zero && swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IPanoramaStatusListenerProxy(swigCPtr);
          // Runs before the handle is reset below, because the map entry is keyed by the native
          // address.
          swigDirectorDisconnect();
        }
        swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
        global::System.GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      if (this == obj)
        return true;
      var p = obj as IPanoramaStatusListenerProxy;
      if (p == null)
        return false;
      // Two wrappers are equal when they hold the same native address, even if they are different
      // managed objects.
      return ((global::System.IntPtr)((IPanoramaStatusListenerProxy)obj).swigCPtr.Handle).ToInt64 () == ((global::System.IntPtr)this.swigCPtr.Handle).ToInt64 ();
    }

    public override int GetHashCode() {
      // Casting the 64-bit address to int keeps only its low 32 bits; equal wrappers still hash
      // the same.
      return (int) ((global::System.IntPtr)swigCPtr.Handle).ToInt64();
    }

    public delegate void StatusChangeDelegate(global::System.IntPtr intPtr, global::System.IntPtr panoramaStatusUpdate);

    /// <summary>
    /// Held in a static field so the delegate given to native code stays reachable and is not
    /// collected while native code may still call it.
    /// </summary>
    private static StatusChangeDelegate swigDelegate0 = new StatusChangeDelegate(SwigDirectorOnPanoramaStatusChange);
    public IPanoramaStatusListenerProxy() : this(VisionNative.CSharp_new_IPanoramaStatusListenerProxy(), true) {
      // A native failure is rethrown here, before the instance is registered for callbacks.
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      swigDirectorConnect();
    }

    /// <summary>
    /// The base version forwards to the native implementation; a subclass override is what receives
    /// the native callbacks.
    /// </summary>
    public virtual void onPanoramaStatusChange(PanoramaStatusUpdateEventProxy panoramaStatusUpdate) {
      VisionNative.CSharp_IPanoramaStatusListenerProxy_onPanoramaStatusChange(swigCPtr, PanoramaStatusUpdateEventProxy.getCPtr(panoramaStatusUpdate));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    GCHandle pi;

    private void swigDirectorConnect() {
      // A weak handle lets the wrapper be collected while registered; the callback then finds a
      // null target and does nothing.
      var gch = GCHandle.Alloc(this, GCHandleType.Weak); 
      this.pi = gch;
      if (SwigDerivedClassHasMethod("onPanoramaStatusChange", swigMethodTypes0)) {
        lock(swigDelegatesForInstance) {
          swigDelegatesForInstance.Add(swigCPtr.Handle, pi);
        }
        // The static delegate is connected only for a registered instance.
        VisionNative.CSharp_IPanoramaStatusListenerProxy_director_connect(swigCPtr, swigDelegate0);
      }
    }

    private void swigDirectorDisconnect() {
      lock(swigDelegatesForInstance) {
        swigDelegatesForInstance.Remove(swigCPtr.Handle);
      }
    }

    private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
      MethodInfo methodInfo = null;
      // Searches the runtime type, so an override in any subclass is found; for a plain instance
      // the match is declared in this class and the result is false.
      MethodInfo[] methods = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
      for(var i = 0; i < methods.Length; i++) {
        if (methods[i].Name == methodName) {
          var parameters = methods[i].GetParameters();
          if (parameters != null && parameters.Length == methodTypes.Length) {
            var allEqual = true;
            for (int j = 0; j < parameters.Length; j++) {
              if (parameters[j].ParameterType != methodTypes[j]) {
                allEqual = false;
                break;
              }
            }
            if (allEqual) {
              methodInfo = methods[i];
              break;
            }
          }
        }
      }

      // The match must be declared in a subclass.
      return (methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(IPanoramaStatusListenerProxy)));
    }

    private static Type[] swigMethodTypes0 = new Type[] {typeof(PanoramaStatusUpdateEventProxy) };
    private static void SwigDirectorOnPanoramaStatusChange(global::System.IntPtr intPtr, global::System.IntPtr panoramaStatusUpdate) {
      GCHandle gch;
      IPanoramaStatusListenerProxy target;
      lock(swigDelegatesForInstance) {
        // The indexer throws KeyNotFoundException if no instance is registered under this address.
        gch = swigDelegatesForInstance[intPtr];
        target = gch.Target as IPanoramaStatusListenerProxy;
      }
      if (target != null)
        target.onPanoramaStatusChange(new PanoramaStatusUpdateEventProxy(panoramaStatusUpdate, false));
    }

    private static Dictionary<global::System.IntPtr, GCHandle> swigDelegatesForInstance = new Dictionary<global::System.IntPtr, GCHandle>();

  }
}
