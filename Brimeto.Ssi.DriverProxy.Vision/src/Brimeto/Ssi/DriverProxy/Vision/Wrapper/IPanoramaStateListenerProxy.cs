/*
 * Gives managed code a handle on a native panorama state listener and routes native state-change
 * callbacks back to managed subclasses. Creating an instance with the parameterless constructor
 * allocates the native object, surfaces any pending native exception, and then checks by
 * reflection whether onPanoramaStateChange is overridden. Only then is the instance stored, as a
 * weak GC handle under its native pointer, in a map shared by every instance, and the static
 * callback delegate is connected. The native side later calls that delegate with the pointer,
 * which selects the managed target. Dispose releases an owned native object before unregistering,
 * then clears the pointer.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    

    /// <summary>A C++ interface for Panorama State events.</summary>
    public class IPanoramaStateListenerProxy :  IDisposable  {

      /// <summary>
      /// The native address, wrapped in HandleRef to keep this wrapper alive during native calls;
      /// it becomes zero after Dispose.
      /// </summary>
      private System.Runtime.InteropServices.HandleRef swigCPtr;
      /// <summary>
      /// When false, Dispose only clears the pointer and leaves the native object and the map entry
      /// alone.
      /// </summary>
      protected bool swigCMemOwn;
      private System.Runtime.InteropServices.GCHandle gcHandle;
      /// <summary>
      /// Keyed by native pointer, because that is all the static callback receives. A weak handle
      /// lets an unreferenced listener be collected.
      /// </summary>
      private static Dictionary<IntPtr, System.Runtime.InteropServices.GCHandle> proxyGCHandleMap =
        new Dictionary<IntPtr, System.Runtime.InteropServices.GCHandle>();
      
      public IPanoramaStateListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
        swigCMemOwn = cMemoryOwn;
        swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
      }
      
      public static System.Runtime.InteropServices.HandleRef getCPtr(IPanoramaStateListenerProxy obj) {
        // Lets callers pass a null listener as a zero native pointer.
        return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
      }
      
      ~IPanoramaStateListenerProxy() {
        Dispose();
      }
      
      public virtual void Dispose() {
        // Locking on the instance makes concurrent Dispose calls, including one from the
        // finalizer, run one at a time.
        lock(this) {
          if(swigCPtr.Handle != IntPtr.Zero) {
            if (swigCMemOwn) {
              swigCMemOwn = false;
              VisionNative.CSharp_delete_IPanoramaStateListenerProxy(swigCPtr);
              // The native object is deleted before the managed registration is removed.
              UnregisterEventHandlerMethods();
            }
            // Clearing the pointer makes later Dispose calls skip the release block.
            swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
          }
          GC.SuppressFinalize(this);
        }
      }
      
      public override bool Equals(object obj) {
        IPanoramaStateListenerProxy other = obj as IPanoramaStateListenerProxy;
  
        // Compares native pointers rather than references, so separate wrappers of one native
        // listener are equal.
        if(other == null || other.swigCPtr.Handle != swigCPtr.Handle) {
            return false;
        }
  
        return true;
      }
  
      public override int GetHashCode() {
        // Derived from the pointer so it agrees with Equals; on 64-bit the upper bits are dropped
        // by the cast.
        return (int)swigCPtr.Handle.ToInt64();
      }

      public IPanoramaStateListenerProxy() : this(VisionNative.CSharp_new_IPanoramaStateListenerProxy(), true) {
        if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        // Registration must follow native creation, since it keys the map by swigCPtr.Handle.
        this.RegisterEventHandlerMethods();
      }
      
      public virtual void onPanoramaStateChange(PanoramaStateUpdateEventProxy panoramaStateUpdate) {
        // A subclass override replaces this native forwarding, and the override is what receives
        // native callbacks.
        VisionNative.CSharp_IPanoramaStateListenerProxy_onPanoramaStateChange(swigCPtr, PanoramaStateUpdateEventProxy.getCPtr(panoramaStateUpdate));
        if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      }

      private void RegisterEventHandlerMethods() {

        // The handle exists for every instance made this way, even when no override leads to
        // registration, and it is freed in UnregisterEventHandlerMethods.
        gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(this, System.Runtime.InteropServices.GCHandleType.WeakTrackResurrection);


        // Registration and connection happen only when onPanoramaStateChange is overridden, so a
        // plain instance gets no callback.
        if(HasOverridenMethod("onPanoramaStateChange", onPanoramaStateChangeMethodTypes)) {
          lock(proxyGCHandleMap) {
            // Add throws on a duplicate key, so one native pointer can be registered only once.
            proxyGCHandleMap.Add(swigCPtr.Handle, gcHandle);
          }
  
          // The shared static delegate is handed to native code; keeping it in a static field
          // stops the collector from freeing it while native code holds it.
          VisionNative.CSharp_IPanoramaStateListenerProxy_director_connect(swigCPtr, onPanoramaStateChangeDelegate);
        }
      }

      private void UnregisterEventHandlerMethods() {
        lock(proxyGCHandleMap) {
          proxyGCHandleMap.Remove(swigCPtr.Handle);
        }
        if (gcHandle.IsAllocated) {
          gcHandle.Free();
        }
      }
  
      /// <summary>
      /// Looks for an instance method with this name and exact parameter types declared in a
      /// subclass.
      /// </summary>
      private bool HasOverridenMethod(string methodName, Type[] methodTypes) {
        // GetMethods with these flags includes inherited methods, and an override is reported with
        // its subclass as the declaring type.
        MethodInfo[] methods           = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        MethodInfo   overridenEventMethodInfo = null;
  
        for(int i = 0; i < methods.Length; i++) {
          if(methods[i].Name == methodName) {
            ParameterInfo[] parameters = methods[i].GetParameters();
  
            if(parameters != null && parameters.Length == methodTypes.Length) {
              bool commonSignature = true;
  
              for(int j = 0; j < parameters.Length; j++) {
                // Parameter types must match exactly; for example, a parameter typed as object is
                // not a match.
                if(parameters[j].ParameterType != methodTypes[j]) {
                  commonSignature = false;                  
                  break;
                }
              }
  
              if(commonSignature) {
                overridenEventMethodInfo = methods[i];
                break;
              }
            }
          }
        }
  
        // When the only match is the one declared here, IsSubclassOf on the same type returns
        // false, so a plain instance is not connected.
        if(overridenEventMethodInfo == null ||
            !overridenEventMethodInfo.DeclaringType.IsSubclassOf(typeof(IPanoramaStateListenerProxy))) {
          return false;
        }
  
        return true;
      }

      private static Type[] onPanoramaStateChangeMethodTypes = new Type[] { typeof(PanoramaStateUpdateEventProxy) };

      [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
      public delegate void NativeStateDelegate(IntPtr intPtr, IntPtr panoramaStateUpdate);
      /// <summary>
      /// Static, so one delegate serves every instance for the life of the type.
      /// </summary>
      private static NativeStateDelegate onPanoramaStateChangeDelegate = new NativeStateDelegate(SwigDirectorOnPanoramaStateChange);
  
      /// <summary>
      /// The lock covers only the lookup, not the handler; the event wrapper does not take
      /// ownership of the native pointer.
      /// </summary>
      private static void SwigDirectorOnPanoramaStateChange(IntPtr intPtr, IntPtr panoramaStateUpdate) {
        IPanoramaStateListenerProxy target;
        lock(proxyGCHandleMap) {
          System.Runtime.InteropServices.GCHandle gcHandle = proxyGCHandleMap[intPtr];
          target = (IPanoramaStateListenerProxy)gcHandle.Target;
        }
        target.onPanoramaStateChange(new PanoramaStateUpdateEventProxy(panoramaStateUpdate, false));
      }

    }

}
