/*
 * Wraps a native target object behind a managed handle and exposes its type, plus a family of
 * static lookups that turn the same native object into a more specific proxy. Every native call
 * passes the stored HandleRef to NativeBindings. It then checks NativeBindings.ExceptionState and
 * rethrows any exception the native side left pending, so errors surface only after the native
 * call returns. The swigCMemOwn flag decides whether Dispose or the finalizer deletes the native
 * object, and the proxies returned by the static lookups are created non-owning. Equality and
 * hashing follow the native address, not the managed instance.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Only the internal constructor builds instances, so code outside the assembly gets them from
    /// other wrappers or lookups rather than creating them directly.
    /// </summary>
    public class ITargetProxy : IDisposable {
        /// <summary>
        /// HandleRef pairs the native address with this wrapper, so the wrapper stays reachable for
        /// the duration of each P/Invoke call that receives it; Dispose replaces it with a zero
        /// handle.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// True while this wrapper must delete the native object. Dispose clears it before
        /// deleting, so a second Dispose can never delete the same object twice.
        /// </summary>
        protected bool swigCMemOwn;
        
        /// <summary>
        /// Passing true for cMemoryOwn hands deletion of cPtr to this wrapper. Passing false leaves
        /// the native object's lifetime to its creator, as the static get...Target methods do.
        /// </summary>
        internal ITargetProxy(IntPtr cPtr, bool cMemoryOwn) {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        /// <summary>
        /// Lets the static methods pass a possibly null wrapper to native code: null maps to a zero
        /// handle instead of throwing, so the native side receives a null pointer.
        /// </summary>
        internal static HandleRef GetHandle(ITargetProxy obj) {
            if ((obj == null)) {
                return new HandleRef(null, System.IntPtr.Zero);
            }
            return obj.swigCPtr;
        }
        
        /// <summary>
        /// Runs only if Dispose has not already suppressed finalization, and deletes the native
        /// object only when this wrapper still owns it.
        /// </summary>
        ~ITargetProxy() {
            Dispose();
        }
        
        public virtual void Dispose() {
            // The lock serialises concurrent Dispose calls, so only one caller at a time tests and
            // clears the ownership flag.
            lock(this) {
                // A zero handle means the wrapper is already disposed or wraps nothing; in that
                // case only finalization is suppressed.
                if ((swigCPtr.Handle != global::System.IntPtr.Zero)) {
                    if (swigCMemOwn) {
                        // Cleared before the delete call so that any re-entry into Dispose skips
                        // the delete.
                        swigCMemOwn = false;
                        NativeBindings.delete_ITargetProxy(swigCPtr);
                    }
                    // The handle is zeroed whether or not the object was owned, so any later call
                    // on this wrapper passes a null pointer to native code.
                    swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
            }
        }
        
        /// <summary>
        /// Two wrappers are equal when they hold the same native address, even when they are
        /// distinct managed instances built from the same pointer.
        /// </summary>
        public override bool Equals(object obj) {
            ITargetProxy other = obj as ITargetProxy;
            if (other == null) {
                return false;
            }
            return (other.swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
        }
        
        public override int GetHashCode() {
            // In the default unchecked context the cast keeps only the low 32 bits: an address of
            // 0x1_0000_0010 hashes to 16. This stays consistent with Equals, because equal
            // addresses always give equal hashes.
            return (int)this.swigCPtr.Handle.ToInt64();
        }
        
        public virtual TargetTypeProxy getTargetType() {
            // The native int is cast straight to TargetTypeProxy. C# enum casts do not validate,
            // so a value with no named member still comes back as that number.
            int ret = NativeBindings.ITargetProxy_getTargetType(swigCPtr);
            // Native failures are not thrown across the boundary but left pending; they are taken
            // and rethrown here, after the call has returned.
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return (TargetTypeProxy)ret;
        }
        
        /// <summary>
        /// Asks native code for the IDirectReflexTargetProxy form of iObj. A zero pointer comes
        /// back as null rather than as an exception, so callers must test the result.
        /// </summary>
        public static IDirectReflexTargetProxy getDirectReflexTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getDirectReflexTarget(ITargetProxy.GetHandle(iObj));
            // The wrapper is built with the ownership flag false, so its Dispose never deletes the
            // native object it points to.
            IDirectReflexTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IDirectReflexTargetProxy(cPtr, false);
            // The pending exception is checked only after the wrapper is built. If one is thrown,
            // that non-owning wrapper is simply dropped, with no native delete.
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        /// <summary>
        /// A null iObj does not fail here: GetHandle turns it into a zero handle, and native code
        /// decides the result.
        /// </summary>
        public static IPrismTargetProxy getPrismTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrismTarget(ITargetProxy.GetHandle(iObj));
            IPrismTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrismTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        /// <summary>
        /// Follows the same steps as getDirectReflexTarget: native lookup, null on a zero pointer,
        /// a non-owning wrapper, then the pending-exception check.
        /// </summary>
        public static IPrismAdvancedTargetProxy getPrismAdvancedTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrismAdvancedTarget(ITargetProxy.GetHandle(iObj));
            IPrismAdvancedTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrismAdvancedTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IBrimeto360PassiveTargetProxy getBrimeto360PassiveTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getBrimeto360PassiveTarget(ITargetProxy.GetHandle(iObj));
            IBrimeto360PassiveTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IBrimeto360PassiveTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IBrimetoMultiTrackPassiveTargetProxy getBrimetoMultiTrackPassiveTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getBrimetoMultiTrackPassiveTarget(ITargetProxy.GetHandle(iObj));
            IBrimetoMultiTrackPassiveTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IBrimetoMultiTrackPassiveTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IDirectReflexAdvancedTargetProxy getDirectReflexAdvancedTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getDirectReflexAdvancedTarget(ITargetProxy.GetHandle(iObj));
            IDirectReflexAdvancedTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IDirectReflexAdvancedTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IDirectReflexHighPowerLaserTargetProxy getDirectReflexHighPowerLaserTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getDirectReflexHighPowerLaserTarget(ITargetProxy.GetHandle(iObj));
            IDirectReflexHighPowerLaserTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IDirectReflexHighPowerLaserTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IPrismFinelockTargetProxy getPrismFinelockTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrismFinelockTarget(ITargetProxy.GetHandle(iObj));
            IPrismFinelockTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrismFinelockTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IPrismFinelockLongRangeTargetProxy getPrismFinelockLongRangeTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrismFinelockLongRangeTarget(ITargetProxy.GetHandle(iObj));
            IPrismFinelockLongRangeTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrismFinelockLongRangeTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        /// <summary>
        /// No call order is required. This method does not consult getTargetType, and whether the
        /// result is null depends only on the native lookup.
        /// </summary>
        public static IPrismLongRangeTargetProxy getPrismLongRangeTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrismLongRangeTarget(ITargetProxy.GetHandle(iObj));
            IPrismLongRangeTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrismLongRangeTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IPrismIdTargetProxy getPrismIdTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrismIdTarget(ITargetProxy.GetHandle(iObj));
            IPrismIdTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrismIdTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IBrimeto360MiniTargetProxy getBrimeto360MiniTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getBrimeto360MiniTarget(ITargetProxy.GetHandle(iObj));
            IBrimeto360MiniTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IBrimeto360MiniTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IBrimeto360TargetProxy getBrimeto360Target(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getBrimeto360Target(ITargetProxy.GetHandle(iObj));
            IBrimeto360TargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IBrimeto360TargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        /// <summary>
        /// Because the method is static and takes iObj explicitly, it also accepts a disposed
        /// wrapper, which passes a zero handle to native code just as null does.
        /// </summary>
        public static IBrimetoActiveTrack360TargetProxy getBrimetoActiveTrack360Target(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getBrimetoActiveTrack360Target(ITargetProxy.GetHandle(iObj));
            IBrimetoActiveTrack360TargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IBrimetoActiveTrack360TargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IBrimetoMultiTrackTargetProxy getBrimetoMultiTrackTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getBrimetoMultiTrackTarget(ITargetProxy.GetHandle(iObj));
            IBrimetoMultiTrackTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IBrimetoMultiTrackTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IBrimetoMultiTrackMachineControlTargetProxy getBrimetoMultiTrackMachineControlTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getBrimetoMultiTrackMachineControlTarget(ITargetProxy.GetHandle(iObj));
            IBrimetoMultiTrackMachineControlTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IBrimetoMultiTrackMachineControlTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IPrismWithSizeTargetProxy getPrismWithSizeTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrismWithSizeTarget(ITargetProxy.GetHandle(iObj));
            IPrismWithSizeTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrismWithSizeTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static ICateye360DegreeTargetProxy getCateye360DegreeTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getCateye360DegreeTarget(ITargetProxy.GetHandle(iObj));
            ICateye360DegreeTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new ICateye360DegreeTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static ICateyeStickerTargetProxy getCateyeStickerTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getCateyeStickerTarget(ITargetProxy.GetHandle(iObj));
            ICateyeStickerTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new ICateyeStickerTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IPrism360DegreeTargetProxy getPrism360DegreeTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getPrism360DegreeTarget(ITargetProxy.GetHandle(iObj));
            IPrism360DegreeTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IPrism360DegreeTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IReflectiveFoilStickerTargetProxy getReflectiveFoilStickerTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getReflectiveFoilStickerTarget(ITargetProxy.GetHandle(iObj));
            IReflectiveFoilStickerTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IReflectiveFoilStickerTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        public static IGreenHighPowerLaserTargetProxy getGreenHighPowerLaserTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getGreenHighPowerLaserTarget(ITargetProxy.GetHandle(iObj));
            IGreenHighPowerLaserTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new IGreenHighPowerLaserTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
        
        /// <summary>
        /// Like every lookup here, it never touches iObj's ownership flag, so iObj keeps owning its
        /// native object and must still be disposed separately.
        /// </summary>
        public static ILaserPointerAdvancedTargetProxy getLaserPointerAdvancedTarget(ITargetProxy iObj) {
            IntPtr cPtr = NativeBindings.ITargetProxy_getLaserPointerAdvancedTarget(ITargetProxy.GetHandle(iObj));
            ILaserPointerAdvancedTargetProxy ret = (cPtr == System.IntPtr.Zero) ? null : new ILaserPointerAdvancedTargetProxy(cPtr, false);
            if (NativeBindings.ExceptionState.HasPendingException) {
                throw NativeBindings.ExceptionState.TakePendingException();
            }
            return ret;
        }
    }
}
