/*
 * Wraps a native panorama image listener so managed code can call it and also receive its
 * callbacks. The parameterless constructor creates the native object, rethrows any exception the
 * native layer left pending, and then registers the instance. If a subclass declares
 * onPanoramaUpdate, a weak handle to the instance goes into a static map keyed by the native
 * pointer, and one shared static delegate is connected to the native side. When native code raises
 * the event, that delegate finds the instance by pointer and calls its override. Dispose deletes
 * the native object only when this wrapper owns it, then drops the map entry and frees the handle.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    

    /// <summary>A C++ interface for Panorama Image Capture events.</summary>
    public class IPanoramaImageListenerProxy :  IDisposable  {

      /// <summary>
      /// Wrapped in HandleRef so the wrapper stays reachable for the length of a native call; it is
      /// reset to zero by Dispose.
      /// </summary>
      private System.Runtime.InteropServices.HandleRef swigCPtr;
      /// <summary>
      /// Cleared before the native delete, so a later Dispose or the finalizer cannot delete the
      /// same object twice.
      /// </summary>
      protected bool swigCMemOwn;
      /// <summary>
      /// Allocated for every instance made by the parameterless constructor, whether or not it is
      /// put in the map.
      /// </summary>
      private System.Runtime.InteropServices.GCHandle gcHandle;
      /// <summary>
      /// Shared by all instances; the static callback has only the native pointer, so this map is
      /// how it reaches the managed object. The weak handles do not keep instances alive.
      /// </summary>
      private static Dictionary<IntPtr, System.Runtime.InteropServices.GCHandle> proxyGCHandleMap =
        new Dictionary<IntPtr, System.Runtime.InteropServices.GCHandle>();
      
      public IPanoramaImageListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
        swigCMemOwn = cMemoryOwn;
        swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
      }
      
      /// <summary>
      /// A null listener becomes a zero pointer for the native call.
      /// </summary>
      public static System.Runtime.InteropServices.HandleRef getCPtr(IPanoramaImageListenerProxy obj) {
        return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
      }
      
      ~IPanoramaImageListenerProxy() {
        Dispose();
      }
      
      public virtual void Dispose() {
        lock(this) {
          if(swigCPtr.Handle != IntPtr.Zero) {
            if (swigCMemOwn) {
              swigCMemOwn = false;
              VisionNative.CSharp_delete_IPanoramaImageListenerProxy(swigCPtr);
              UnregisterEventHandlerMethods();
            }
            swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
          }
          // Runs even when the handle is already zero, so a repeated Dispose is harmless.
          GC.SuppressFinalize(this);
        }
      }
      
      /// <summary>
      /// Equality means wrapping the same native pointer, so two wrappers around one object are
      /// equal.
      /// </summary>
      public override bool Equals(object obj) {
        IPanoramaImageListenerProxy other = obj as IPanoramaImageListenerProxy;
  
        if(other == null || other.swigCPtr.Handle != swigCPtr.Handle) {
            return false;
        }
  
        return true;
      }
  
      public override int GetHashCode() {
        // On 64-bit pointers the cast keeps only the low 32 bits. Equal pointers still give equal
        // hashes, which keeps this consistent with Equals.
        return (int)swigCPtr.Handle.ToInt64();
      }

      /// <summary>
      /// The native object must exist before registration, because the map key is its pointer.
      /// </summary>
      public IPanoramaImageListenerProxy() : this(VisionNative.CSharp_new_IPanoramaImageListenerProxy(), true) {
        if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        this.RegisterEventHandlerMethods();
      }
      
      public virtual void onPanoramaUpdate(PanoramaUpdateEventProxy panoramaUpdate) {
        // The base version forwards to the native implementation; an override in a subclass is
        // what the native callback ends up calling.
        VisionNative.CSharp_IPanoramaImageListenerProxy_onPanoramaUpdate(swigCPtr, PanoramaUpdateEventProxy.getCPtr(panoramaUpdate));
        if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      }

      private void RegisterEventHandlerMethods() {

        gcHandle = System.Runtime.InteropServices.GCHandle.Alloc(this, System.Runtime.InteropServices.GCHandleType.WeakTrackResurrection);


        // The object is added to the map and connected only when a subclass overrides the
        // handler, so a plain instance gets no callback.
        if(HasOverridenMethod("onPanoramaUpdate", onPanoramaUpdateMethodTypes)) {
          lock(proxyGCHandleMap) {
            // Add throws if the same native pointer is already registered.
            proxyGCHandleMap.Add(swigCPtr.Handle, gcHandle);
          }
  
          // The delegate is held in a static field, so it is not collected while native code keeps
          // its function pointer.
          VisionNative.CSharp_IPanoramaImageListenerProxy_director_connect(swigCPtr, onPanoramaUpdateDelegate);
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
      /// Finds the most derived public or non-public instance method with this name and exact
      /// parameter types, and tells whether a subclass declares it.
      /// </summary>
      private bool HasOverridenMethod(string methodName, Type[] methodTypes) {
        MethodInfo[] methods           = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        MethodInfo   overridenEventMethodInfo = null;
  
        for(int i = 0; i < methods.Length; i++) {
          if(methods[i].Name == methodName) {
            ParameterInfo[] parameters = methods[i].GetParameters();
  
            if(parameters != null && parameters.Length == methodTypes.Length) {
              bool commonSignature = true;
  
              for(int j = 0; j < parameters.Length; j++) {
                // Only an exact type match counts; a parameter of a base or derived type does not.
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
  
        // For a plain instance the method found is declared by this class itself, and IsSubclassOf
        // returns false for the same type, so no registration happens.
        if(overridenEventMethodInfo == null ||
            !overridenEventMethodInfo.DeclaringType.IsSubclassOf(typeof(IPanoramaImageListenerProxy))) {
          return false;
        }
  
        return true;
      }

      private static Type[] onPanoramaUpdateMethodTypes = new Type[] { typeof(PanoramaUpdateEventProxy) };

      [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
      public delegate void NativeUpdateDelegate(IntPtr intPtr, IntPtr panoramaUpdate);
      private static NativeUpdateDelegate onPanoramaUpdateDelegate = new NativeUpdateDelegate(SwigDirectorOnPanoramaUpdate);
  
      private static void SwigDirectorOnPanoramaUpdate(IntPtr intPtr, IntPtr panoramaUpdate) {
        IPanoramaImageListenerProxy target;
        lock(proxyGCHandleMap) {
          // The lookup runs under the same lock used by registration and removal.
          System.Runtime.InteropServices.GCHandle gcHandle = proxyGCHandleMap[intPtr];
          target = (IPanoramaImageListenerProxy)gcHandle.Target;
        }
        // Passing false means the event wrapper will not free the native event object, which stays
        // owned by the caller.
        target.onPanoramaUpdate(new PanoramaUpdateEventProxy(panoramaUpdate, false));
      }

    }

}
