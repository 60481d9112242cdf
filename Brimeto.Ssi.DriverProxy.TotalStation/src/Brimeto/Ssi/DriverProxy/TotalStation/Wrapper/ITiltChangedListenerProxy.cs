/*
 * Lets managed code receive tilt-change callbacks from native code by subclassing this class and
 * overriding tiltChanged. The public constructor creates the native listener and then calls
 * SwigDirectorConnect, which pins this instance with a GCHandle. Only when a subclass overrides
 * tiltChanged does it record the instance in the static swigDelegateLookup under its native
 * address and register swigDelegate0 with native code. Native calls arrive in
 * SwigDirectortiltChanged, which finds the instance by address and invokes its override. Dispose
 * deletes the owned native object and then removes the lookup entry and frees the handle.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    
    public partial class ITiltChangedListenerProxy : IDisposable {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;
        /// <summary>
        /// A Normal GCHandle roots this instance, so the finalizer cannot run while the handle is
        /// allocated. An instance made by the public constructor is therefore released only by
        /// calling Dispose.
        /// </summary>
        private GCHandle swigGCHandle;
        
        internal ITiltChangedListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        internal static HandleRef GetHandle(ITiltChangedListenerProxy obj) {
            if ((obj == null)) {
                return new HandleRef(null, System.IntPtr.Zero);
            }
            return obj.swigCPtr;
        }
        
        ~ITiltChangedListenerProxy() {
            Dispose();
        }
        
        public virtual void Dispose() {
            lock(this) {
                if ((swigCPtr.Handle != global::System.IntPtr.Zero)) {
                    if (swigCMemOwn) {
                        swigCMemOwn = false;
                        NativeBindings.delete_ITiltChangedListenerProxy(swigCPtr);
                        // Runs before the handle is zeroed below, because it removes the lookup
                        // entry keyed by the current native address; after zeroing it would remove
                        // key zero instead.
                        SwigTargetTiltChangedHandler();
                    }
                    swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
            }
        }
        
        public override bool Equals(object obj) {
            ITiltChangedListenerProxy other = obj as ITiltChangedListenerProxy;
            if (other == null) {
                return false;
            }
            return (other.swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
        }
        
        public override int GetHashCode() {
            return (int)this.swigCPtr.Handle.ToInt64();
        }
        
        public virtual void tiltChanged(TiltChangedEventProxy tiltChangedEvent) {
            NativeBindings.ITiltChangedListenerProxy_tiltChanged(swigCPtr, TiltChangedEventProxy.GetTiltChangedHandle(tiltChangedEvent));
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
        }
        
        public ITiltChangedListenerProxy() : 
                this(NativeBindings.new_ITiltChangedListenerProxy(), true) {
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            SwigDirectorConnect();
        }
        
        private bool SwigDerivedClassHasMethod(string methodName, global::System.Type[] methodTypes) {
          return Brimeto.Ssi.DriverProxy.Common.Wrapper.SwigDirector.DerivedClassHasMethod(this, typeof(ITiltChangedListenerProxy), methodName, methodTypes);
        }

        private void SwigDirectorConnect() {
            swigGCHandle = global::System.Runtime.InteropServices.GCHandle.Alloc(this, GCHandleType.Normal);
            // The lookup entry and native connection are made only when a subclass overrides
            // tiltChanged with a TiltChangedEventProxy parameter. Otherwise the handle is still
            // allocated, and Dispose frees it.
            bool flag0 = this.SwigDerivedClassHasMethod("tiltChanged", swigMethodTypes0);
            
            if (flag0) {
                lock(swigDelegateLookup) {
                    // Dictionary.Add throws ArgumentException if the same native address is
                    // already registered.
                    swigDelegateLookup.Add(swigCPtr.Handle, swigGCHandle);
                }
                NativeBindings.ITiltChangedListenerProxy_director_connect(swigCPtr, swigDelegate0);
            }
        }
        
        private void SwigTargetTiltChangedHandler() {
            lock(swigDelegateLookup) {
                swigDelegateLookup.Remove(swigCPtr.Handle);
                if (swigGCHandle.IsAllocated) {
                    swigGCHandle.Free();
                }
            }
        }
        
        /// <summary>
        /// Native code calls this static method. The lock is released before the managed callback
        /// runs, so disposing a listener or constructing a new one on another thread does not wait
        /// for the callback to return. A pointer that is not registered makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private static void SwigDirectortiltChanged(IntPtr intPtr, IntPtr tiltChangedEvent) {
            global::System.Runtime.InteropServices.GCHandle gch;
            ITiltChangedListenerProxy target;
            lock(swigDelegateLookup) {
                gch = swigDelegateLookup[intPtr];
                target = (ITiltChangedListenerProxy)gch.Target;
            }
            target.tiltChanged(new TiltChangedEventProxy(tiltChangedEvent, false));
        }
        
        /// <summary>
        /// Held in a static field, so the delegate passed to director_connect stays reachable for
        /// the lifetime of the type and its marshalled function pointer stays valid.
        /// </summary>
        private static TiltChangedNativeDelegate swigDelegate0 = new TiltChangedNativeDelegate(SwigDirectortiltChanged);
        private static Type[] swigMethodTypes0 = new Type[] { typeof(TiltChangedEventProxy) };
        private static Dictionary<IntPtr, GCHandle> swigDelegateLookup = new Dictionary<IntPtr, GCHandle>();
        
        public delegate void TiltChangedNativeDelegate(IntPtr intPtr, IntPtr tiltChangedEvent);
    }
}
