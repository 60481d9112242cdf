/*
 * Lets C# code receive turn-to state changes from native code by overriding turnToStateChanged.
 * The public constructor creates a native listener that this wrapper owns and then connects it.
 * Connecting registers a weak handle, keyed by the native address, in a static table only when a
 * subclass overrides turnToStateChanged with the exact parameter type. In that case it also hands
 * the native side a shared static delegate. Native callbacks enter SwigDirectorTurnToStateChanged,
 * which looks up the wrapper by address and calls the override. Dispose deletes the native object
 * and removes the table entry.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    public class ITurnToStateChangedListenerProxy : IDisposable {

        private HandleRef swigCPtr;

        protected bool swigCMemOwn;

        /// <summary>
        /// Weak handle: it does not keep the wrapper alive, and its Target becomes null once the
        /// wrapper is collected.
        /// </summary>
        private GCHandle swigDirectorHandle;

        internal ITurnToStateChangedListenerProxy(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef GetCPtr(ITurnToStateChangedListenerProxy obj) {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }


        ~ITurnToStateChangedListenerProxy() {
            Dispose();
        }
        
        public virtual void Dispose() {
            lock(this) {
                if(swigCPtr.Handle != IntPtr.Zero) {
                    if (swigCMemOwn) {
                        swigCMemOwn = false;
                        NativeBindings.delete_ITurnToStateChangedListenerProxy(swigCPtr);
                        // Must run before the handle is zeroed below, because the table is keyed
                        // by that address.
                        SwigDirectorDisconnect();
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public override bool Equals(object obj) {
            bool br;
            if (this == obj) br = true;
            else if (obj == null || !(obj is ITurnToStateChangedListenerProxy)) br = false;
            else br = ((ITurnToStateChangedListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
            return br;
        }
        
        public override int GetHashCode() {
            return (int)swigCPtr.Handle.ToInt64();
        }
        
        public virtual void turnToStateChanged(TurnToStateChangedEventProxy turnToStateChangedEvent) {
            // The base behaviour forwards to the native implementation; an override replaces it
            // unless it calls base.
            NativeBindings.ITurnToStateChangedListenerProxy_turnToStateChanged(swigCPtr, TurnToStateChangedEventProxy.GetHandleRef(turnToStateChangedEvent));
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public ITurnToStateChangedListenerProxy() : this(NativeBindings.new_ITurnToStateChangedListenerProxy(), true) {
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            // Runs only after the native object was created and no exception is pending, since
            // registration needs its address.
            SwigDirectorConnect();
        }

        private void SwigDirectorConnect() {
            // The handle is allocated for every instance, but it is registered only when an
            // override is found.
            swigDirectorHandle = GCHandle.Alloc(this, GCHandleType.Weak);
            if (SwigDerivedClassHasMethod("turnToStateChanged", swigMethodTypes0)) {
                lock (swigDirectors) {
                    // Dictionary.Add throws if the address is already registered.
                    swigDirectors.Add(swigCPtr.Handle, swigDirectorHandle);
                }
                // Without this call, native calls keep the native default behaviour.
                NativeBindings.ITurnToStateChangedListenerProxy_director_connect(swigCPtr, swigDelegate0);
            }
        }

        private void SwigDirectorDisconnect() {
            lock (swigDirectors) {
                swigDirectors.Remove(swigCPtr.Handle);
            }
        }
        
        /// <summary>
        /// Looks up a method by name and exact parameter types, then checks that its declaring type
        /// is a subclass of this class.
        /// </summary>
        private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
            System.Reflection.MethodInfo methodInfo = null;
            // GetType() is the runtime type, so methods declared in subclasses are included.
            System.Reflection.MethodInfo[] methodInfos = GetType().GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            int i;
            for (i = 0; i < methodInfos.Length; ++i) {
                if (methodInfos[i].Name == methodName) {
                    System.Reflection.ParameterInfo[] parameterInfo = methodInfos[i].GetParameters();
                    if (parameterInfo != null && parameterInfo.Length == methodTypes.Length) {
                        bool match = true;
                        int j;
                        for (j = 0; j < parameterInfo.Length && match; j++) {
                            // Types must match exactly; a parameter of a derived event type does
                            // not count.
                            if (parameterInfo[j].ParameterType != methodTypes[j])
                                match = false;
                        }
                        if (match) {
                            methodInfo = methodInfos[i];
                            break;
                        }
                    }
                }
            }
            // Reached with no match when the loop ran to the end.
            if (i >= methodInfos.Length || methodInfo == null)
                return false;
        
            // IsSubclassOf is false for the class itself, so the declaration in this class is
            // rejected. For example, a subclass that overrides turnToStateChanged yields that
            // subclass here and returns true.
            return methodInfo.DeclaringType.IsSubclassOf(typeof(ITurnToStateChangedListenerProxy));
        }
        
        private static void SwigDirectorTurnToStateChanged(IntPtr intPtr, IntPtr turnToStateChangedEvent) {
            GCHandle gCHandle;
            ITurnToStateChangedListenerProxy target;
            lock (swigDirectors) {
                // The indexer throws KeyNotFoundException if the address was never registered or
                // was already removed by Dispose.
                gCHandle = swigDirectors[intPtr];
                target = (ITurnToStateChangedListenerProxy)gCHandle.Target;
            }
            if (target != null) {
                // The event wrapper is created without ownership, so disposing it leaves the
                // native event to its native owner.
                target.turnToStateChanged(new TurnToStateChangedEventProxy(turnToStateChangedEvent, false));
            }
        }

        /// <summary>
        /// One delegate is shared by every instance; the static field keeps it reachable for the
        /// native side.
        /// </summary>
        private static SwigDelegateITurnToStateChangedListenerProxy_0 swigDelegate0 = new SwigDelegateITurnToStateChangedListenerProxy_0(SwigDirectorTurnToStateChanged);
        private static System.Type[] swigMethodTypes0 = new System.Type[] {typeof(TurnToStateChangedEventProxy)};
        /// <summary>
        /// Shared across all listeners and threads, so every access locks it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> swigDirectors = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();
    
        public delegate void SwigDelegateITurnToStateChangedListenerProxy_0(IntPtr intPtr, IntPtr turnToStateChangedEvent);
    }
}
