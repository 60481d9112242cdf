/*
 * Wraps native calibration, collimation-error, green high-power laser target and idle-angle
 * listener objects in managed proxies that hold a native pointer and forward each call through
 * NativeBindings. After every forwarding call the code checks NativeBindings.ExceptionState, so a
 * native failure surfaces as a managed exception once the call has returned. The subclass proxies
 * hand an upcast pointer to their base class and keep their own pointer, and their Dispose clears
 * the inherited ownership flag before chaining to base.Dispose. The listener works in the other
 * direction: when a subclass overrides onIdleAnglesChanged, native code calls a static delegate
 * that finds the managed instance through a static dictionary keyed by native pointer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Typed view of a calibration container's automatic field calibration, obtained only through
    /// the static getter below; beyond it the class carries the handle, ownership and equality
    /// rules.
    /// </summary>
    public class IFieldCalibrationAutomaticProxy : global::Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy {
        /// <summary>
        /// Pointer to the derived native object; the base receives a separately upcast pointer,
        /// which in C++ may differ in value, so calls specific to this type must use this field.
        /// </summary>
        private HandleRef swigCPtr;
        
        internal IFieldCalibrationAutomaticProxy(System.IntPtr cPtr, bool cMemoryOwn) : 
                base(NativeBindings.IFieldCalibrationAutomaticProxy_SWIGUpcast(cPtr), cMemoryOwn) {
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        /// <summary>
        /// Null maps to a zero handle instead of throwing, so callers can pass an absent proxy
        /// without a null check.
        /// </summary>
        internal static HandleRef getNativeHandle(IFieldCalibrationAutomaticProxy obj) {
            return (obj == null) ? new HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
        }
        
        /// <summary>
        /// Dispose zeroes the handle and suppresses finalization, so after an explicit Dispose the
        /// finalizer does not run and nothing is deleted twice.
        /// </summary>
        ~IFieldCalibrationAutomaticProxy() {
            Dispose();
        }
        
        public override void Dispose() {
            lock(this) {
                if (swigCPtr.Handle != System.IntPtr.Zero) {
                    if (swigCMemOwn) {
                        // The flag is inherited from the base class, so clearing it before the
                        // delete means the base.Dispose call below sees this proxy as no longer
                        // owning native memory.
                        swigCMemOwn = false;
                        NativeBindings.delete_IFieldCalibrationAutomaticProxy(swigCPtr);
                    }
                    // Zeroing the handle makes a repeated Dispose skip the native delete entirely.
                    swigCPtr = new HandleRef(null, System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
                base.Dispose();
            }
        }
        
        public override bool Equals(object obj) {
            bool equal = false;
            if (obj is IFieldCalibrationAutomaticProxy) {
                // Equality compares native addresses, so two proxy instances over the same native
                // object are equal; two disposed proxies both hold zero and also compare equal.
                equal = (((IFieldCalibrationAutomaticProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
            }
            return equal;
        }
        
        public override int GetHashCode() {
            // Built from the same handle as Equals, so equal proxies hash alike; with 64-bit
            // pointers the cast keeps only the low 32 bits of the address.
            return (int)this.swigCPtr.Handle.ToInt64();
        }
        
        public static IFieldCalibrationAutomaticProxy getFieldCalibrationAutomatic(global::Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy iObj) {
            // Passes the container's native pointer to the native lookup, which returns the
            // field-calibration object or zero when there is none.
            System.IntPtr cPtr = NativeBindings.IFieldCalibrationAutomaticProxy_getFieldCalibrationAutomatic(global::Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy.getCPtr(iObj));
            // Built with ownership false, so disposing or finalizing the returned proxy only
            // forgets the pointer and never calls the native delete.
            IFieldCalibrationAutomaticProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IFieldCalibrationAutomaticProxy(cPtr, false);
            // The check runs after the proxy is built, so on a native error the new proxy is
            // simply dropped; because it does not own memory, its finalizer deletes nothing.
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            return ret;
        }
    }
}
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Follows the same handle, ownership and equality scheme as the field-calibration proxy,
    /// reached from a calibration container by getGreenHighPowerLaserCalibration.
    /// </summary>
    public class IGreenHighPowerLaserCalibrationProxy : global::Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy {
        private HandleRef swigCPtr;
        
        internal IGreenHighPowerLaserCalibrationProxy(System.IntPtr cPtr, bool cMemoryOwn) : 
                base(NativeBindings.IGreenHighPowerLaserCalibrationProxy_SWIGUpcast(cPtr), cMemoryOwn) {
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        internal static HandleRef getNativeHandle(IGreenHighPowerLaserCalibrationProxy obj) {
            return (obj == null) ? new HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
        }
        
        ~IGreenHighPowerLaserCalibrationProxy() {
            Dispose();
        }
        
        public override void Dispose() {
            lock(this) {
                if (swigCPtr.Handle != System.IntPtr.Zero) {
                    if (swigCMemOwn) {
                        swigCMemOwn = false;
                        NativeBindings.delete_IGreenHighPowerLaserCalibrationProxy(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
                base.Dispose();
            }
        }
        
        public override bool Equals(object obj) {
            bool equal = false;
            if (obj is IGreenHighPowerLaserCalibrationProxy) {
                equal = (((IGreenHighPowerLaserCalibrationProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
            }
            return equal;
        }
        
        public override int GetHashCode() {
            return (int)this.swigCPtr.Handle.ToInt64();
        }
        
        public static IGreenHighPowerLaserCalibrationProxy getGreenHighPowerLaserCalibration(global::Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy iObj) {
            System.IntPtr cPtr = NativeBindings.IGreenHighPowerLaserCalibrationProxy_getGreenHighPowerLaserCalibration(global::Brimeto.Ssi.DriverProxy.Common.Wrapper.ICalibrationContainerProxy.getCPtr(iObj));
            // A zero pointer yields null rather than a proxy over address zero; a non-null result
            // does not own the native object.
            IGreenHighPowerLaserCalibrationProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IGreenHighPowerLaserCalibrationProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            return ret;
        }
    }
}
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Same pattern again, but rooted in ICollimationErrorProxy, with a getter that takes an
    /// instrument-error container rather than a calibration container.
    /// </summary>
    public class IGreenHighPowerLaserCollimationErrorProxy : ICollimationErrorProxy {
        private HandleRef swigCPtr;
        
        internal IGreenHighPowerLaserCollimationErrorProxy(System.IntPtr cPtr, bool cMemoryOwn) : 
                base(NativeBindings.IGreenHighPowerLaserCollimationErrorProxy_SWIGUpcast(cPtr), cMemoryOwn) {
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        internal static HandleRef getNativeHandle(IGreenHighPowerLaserCollimationErrorProxy obj) {
            return (obj == null) ? new HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
        }
        
        ~IGreenHighPowerLaserCollimationErrorProxy() {
            Dispose();
        }
        
        public override void Dispose() {
            lock(this) {
                if (swigCPtr.Handle != System.IntPtr.Zero) {
                    if (swigCMemOwn) {
                        swigCMemOwn = false;
                        NativeBindings.delete_IGreenHighPowerLaserCollimationErrorProxy(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
                base.Dispose();
            }
        }
        
        public override bool Equals(object obj) {
            bool equal = false;
            if (obj is IGreenHighPowerLaserCollimationErrorProxy) {
                equal = (((IGreenHighPowerLaserCollimationErrorProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
            }
            return equal;
        }
        
        public override int GetHashCode() {
            return (int)this.swigCPtr.Handle.ToInt64();
        }
        
        public static IGreenHighPowerLaserCollimationErrorProxy getGreenHighPowerLaserCollimationError(global::Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy iObj) {
            // The container is converted with IInstrumentErrorProxy.getCPtr, so any
            // instrument-error proxy is accepted here, and a zero result becomes null.
            System.IntPtr cPtr = NativeBindings.IGreenHighPowerLaserCollimationErrorProxy_getGreenHighPowerLaserCollimationError(global::Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(iObj));
            IGreenHighPowerLaserCollimationErrorProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IGreenHighPowerLaserCollimationErrorProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            return ret;
        }
    }
}
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Target proxy adding laser mode, distance and state accessors; each one forwards swigCPtr,
    /// the derived pointer, and never the base's upcast pointer.
    /// </summary>
    public class IGreenHighPowerLaserTargetProxy : ITargetProxy {
        private HandleRef swigCPtr;
        
        internal IGreenHighPowerLaserTargetProxy(System.IntPtr cPtr, bool cMemoryOwn) : 
                base(NativeBindings.IGreenHighPowerLaserTargetProxy_SWIGUpcast(cPtr), cMemoryOwn) {
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        internal static HandleRef getNativeHandle(IGreenHighPowerLaserTargetProxy obj) {
            return (obj == null) ? new HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
        }
        
        ~IGreenHighPowerLaserTargetProxy() {
            Dispose();
        }
        
        public override void Dispose() {
            lock(this) {
                if (swigCPtr.Handle != System.IntPtr.Zero) {
                    if (swigCMemOwn) {
                        swigCMemOwn = false;
                        NativeBindings.delete_IGreenHighPowerLaserTargetProxy(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
                base.Dispose();
            }
        }
        
        public override bool Equals(object obj) {
            bool equal = false;
            if (obj is IGreenHighPowerLaserTargetProxy) {
                equal = (((IGreenHighPowerLaserTargetProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
            }
            return equal;
        }
        
        public override int GetHashCode() {
            return (int)this.swigCPtr.Handle.ToInt64();
        }
        
        public virtual void setLaserMode(GreenHighPowerLaserModeProxy laserMode) {
            // The enum crosses to native code as its underlying int value.
            NativeBindings.IGreenHighPowerLaserTargetProxy_setLaserMode(swigCPtr, (int) laserMode);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }
        
        public virtual GreenHighPowerLaserModeProxy getLaserMode() {
            int ret = NativeBindings.IGreenHighPowerLaserTargetProxy_getLaserMode(swigCPtr);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            // Casting an int to an enum performs no range check, so a value the enum does not
            // define comes back as an unnamed enum value.
            return (GreenHighPowerLaserModeProxy)ret;
        }
        
        public virtual void setDistance(double distance) {
            NativeBindings.IGreenHighPowerLaserTargetProxy_setDistance(swigCPtr, distance);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }
        
        public virtual double getDistance() {
            double ret = NativeBindings.IGreenHighPowerLaserTargetProxy_getDistance(swigCPtr);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            return ret;
        }
        
        public virtual GreenHighPowerLaserStateProxy getState() {
            // Same int-to-enum conversion as getLaserMode, without any validation of the returned
            // value.
            int ret = NativeBindings.IGreenHighPowerLaserTargetProxy_getState(swigCPtr);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            return (GreenHighPowerLaserStateProxy)ret;
        }
    }
}
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    public partial class IIdleAnglesChangedListenerProxy : global::System.IDisposable {
        private HandleRef swigCPtr;
        /// <summary>
        /// Protected so the ownership state can be seen by subclasses of this root listener class.
        /// </summary>
        protected bool swigCMemOwn;
        /// <summary>
        /// Matches the native callback's arguments: the native listener's own pointer, used as the
        /// lookup key, followed by the event pointer.
        /// </summary>
        public delegate void SwigDelegateIIdleAnglesChangedListenerProxy_0(System.IntPtr intPtr, System.IntPtr idleAnglesChangedEvent);
        
        /// <summary>
        /// Weak handle, so entries in the lookup do not keep the listener alive by themselves.
        /// </summary>
        private GCHandle gchOnIdleAnglesChanged;
        
        /// <summary>
        /// Creates and owns a new native listener; the exception check runs before
        /// setupEventDelegates, so a failed construction never registers a callback.
        /// </summary>
        public IIdleAnglesChangedListenerProxy() : this(NativeBindings.new_IIdleAnglesChangedListenerProxy(), true) {
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            setupEventDelegates();
        }
        
        /// <summary>
        /// This constructor does not call setupEventDelegates, so wrapping an existing native
        /// listener never connects callbacks or adds a lookup entry.
        /// </summary>
        internal IIdleAnglesChangedListenerProxy(System.IntPtr cPtr, bool cMemoryOwn) {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        internal static HandleRef getNativeHandle(IIdleAnglesChangedListenerProxy obj) {
            return (obj == null) ? new HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
        }
        
        ~IIdleAnglesChangedListenerProxy() {
            Dispose();
        }
        
        public virtual void Dispose() {
            lock(this) {
                if (swigCPtr.Handle != System.IntPtr.Zero) {
                    if (swigCMemOwn) {
                        swigCMemOwn = false;
                        NativeBindings.delete_IIdleAnglesChangedListenerProxy(swigCPtr);
                        // Runs while swigCPtr still holds the address that serves as the
                        // dictionary key; only owned listeners registered themselves, so only they
                        // need removing.
                        removeSelfFromDelegateDictionary();
                    }
                    swigCPtr = new HandleRef(null, System.IntPtr.Zero);
                }
                // This is the root class, so unlike the subclass proxies there is no base.Dispose
                // to chain to.
                global::System.GC.SuppressFinalize(this);
            }
        }
        
        public override bool Equals(object obj) {
            bool equal = false;
            if (obj is IIdleAnglesChangedListenerProxy) {
                equal = (((IIdleAnglesChangedListenerProxy)obj).swigCPtr.Handle == this.swigCPtr.Handle);
            }
            return equal;
        }
        
        public override int GetHashCode() {
            return (int)this.swigCPtr.Handle.ToInt64();
        }
        
        /// <summary>
        /// The default forwards the event's native pointer to the native method; a subclass
        /// override replaces it and is what the static callback dispatches to.
        /// </summary>
        public virtual void onIdleAnglesChanged(IdleAnglesChangedEventProxy idleAnglesChangedEvent) {
            NativeBindings.IIdleAnglesChangedListenerProxy_onIdleAnglesChanged(swigCPtr, IdleAnglesChangedEventProxy.GetCPtr(idleAnglesChangedEvent));
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

      /// <summary>
      /// A single static delegate shared by all listeners stays reachable for the program's
      /// lifetime, so the function pointer handed to native code remains valid.
      /// </summary>
      static readonly SwigDelegateIIdleAnglesChangedListenerProxy_0 onIdleAnglesChangedDelegate = new SwigDelegateIIdleAnglesChangedListenerProxy_0(SwigDirectorIIdleAnglesChangedListenerProxy_OnIdleAnglesChanged);
      private bool SwigDerivedClassHasMethod(string methodName, global::System.Type[] methodTypes) {
        return Brimeto.Ssi.DriverProxy.Common.Wrapper.SwigDirector.DerivedClassHasMethod(this, typeof(IIdleAnglesChangedListenerProxy), methodName, methodTypes);
      }

      void setupEventDelegates() {
        // A weak handle is allocated for every instance, even one whose type does not override the
        // callback.
        gchOnIdleAnglesChanged = GCHandle.Alloc(this, GCHandleType.Weak);
        // Registration happens only when a subclass overrides onIdleAnglesChanged with exactly
        // these parameter types; otherwise no entry is added and no callback is connected.
        if (SwigDerivedClassHasMethod("onIdleAnglesChanged", swigMethodTypes0)) {
          lock(swigDelegateLookup) {
            // The key is the native pointer that native code later passes back as intPtr;
            // Dictionary.Add throws ArgumentException if that address is already registered.
            swigDelegateLookup.Add(swigCPtr.Handle, gchOnIdleAnglesChanged);
          }

          // Connecting after the entry is added ensures that any callback triggered by the
          // connection finds its listener.
          NativeBindings.IIdleAnglesChangedListenerProxy_director_connect(swigCPtr, 
             onIdleAnglesChangedDelegate);
        }
      }

      void removeSelfFromDelegateDictionary() {
        lock(swigDelegateLookup) {
          swigDelegateLookup.Remove(swigCPtr.Handle);
        }       
      }

      // Main delegate lookup
      static Dictionary<System.IntPtr, GCHandle> swigDelegateLookup = new Dictionary<System.IntPtr, GCHandle>();

      //--------------------------------------------------------------------
      /// Function used to delegate method calls to C# derived classes
      /// are called. It then does the needful by getting the C# object for the 
      /// passed in C++ instance by looking it up in the 'global table'.
      //--------------------------------------------------------------------      
      private static void SwigDirectorIIdleAnglesChangedListenerProxy_OnIdleAnglesChanged(System.IntPtr intPtr, System.IntPtr idleAnglesChangedEvent)
      {
        // Only the lookup runs under the dictionary lock; the managed listener is called after it is
        // released, so a running handler does not block other listeners' setup, Dispose or callbacks.
        GCHandle gch = new GCHandle();
        // Declared outside the lock so that the listener can be invoked after the lock is
        // released.
        IIdleAnglesChangedListenerProxy target;
        lock(swigDelegateLookup) {
          // Throws KeyNotFoundException if the native side calls back for an instance that has
          // already been removed by Dispose.
          gch = swigDelegateLookup[intPtr];
          // The handle is weak, so Target becomes null once the listener has been collected.
          target = (IIdleAnglesChangedListenerProxy)(gch.Target);
        }
        if (target != null) {
          // With no live listener the event is dropped silently; the event proxy is built with
          // ownership false, so it never deletes the native event object.
          target.onIdleAnglesChanged(new Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IdleAnglesChangedEventProxy(idleAnglesChangedEvent, false));
        }
      }

      /// <summary>
      /// Parameter list that SwigDerivedClassHasMethod matches against, so only an override taking
      /// an IdleAnglesChangedEventProxy counts.
      /// </summary>
      private static Type[] swigMethodTypes0 = new Type[] { typeof(IdleAnglesChangedEventProxy) };
    }
}
