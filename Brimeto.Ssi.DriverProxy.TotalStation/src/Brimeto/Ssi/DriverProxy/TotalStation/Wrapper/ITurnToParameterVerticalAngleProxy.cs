/*
 * Wraps a native turn-to parameter that carries a vertical angle. The getter, the setter and the
 * type query each call a NativeBindings entry point and then rethrow any exception the native side
 * left pending. The constructor hands the upcast pointer to the base proxy and keeps the raw
 * pointer for its own calls. Dispose deletes the native object only when this wrapper owns it,
 * then chains to the base. Equality and hashing use the native address, so two wrappers over one
 * native object compare equal.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    
    public class ITurnToParameterVerticalAngleProxy : ITurnToParameterProxy {

        /// <summary>
        /// Native pointer as this class sees it; the base proxy keeps its own, upcast copy.
        /// </summary>
        private HandleRef swigCPtr;

        internal ITurnToParameterVerticalAngleProxy(IntPtr cPtr, bool cMemoryOwn) : 
                base(NativeBindings.ITurnToParameterVerticalAngleProxy_SWIGUpcast(cPtr), cMemoryOwn) {
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef GetCPtr(ITurnToParameterVerticalAngleProxy obj) {
            // A null wrapper maps to a zero handle, so native calls get a null pointer rather than
            // failing here.
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }


        ~ITurnToParameterVerticalAngleProxy() {
          // Runs Dispose so that an owned native object is still deleted if the wrapper was never
          // disposed.
          Dispose();
        }

        public override void Dispose() {
            lock(this) {
              if(swigCPtr.Handle != IntPtr.Zero) {
                if (swigCMemOwn) {
                  // Ownership is cleared before deleting, and the handle is zeroed below, so a
                  // later Dispose from the finalizer does nothing.
                  swigCMemOwn = false;
                  NativeBindings.delete_ITurnToParameterVerticalAngleProxy(swigCPtr);
                }
                // Zeroed even when not owned, so later calls pass a null pointer.
                swigCPtr = new HandleRef(null, IntPtr.Zero);
              }

              GC.SuppressFinalize(this);
              base.Dispose();
            }
        }

        public override bool Equals(object obj) {
            bool br;
            if (this == obj) br = true;
            else if (obj == null || !(obj is ITurnToParameterVerticalAngleProxy)) br = false;
            else br = ((ITurnToParameterVerticalAngleProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
            return br;
        }
        
        public override int GetHashCode() {
            // Truncates the address to 32 bits, so equal hashes do not imply Equals.
            return (int)swigCPtr.Handle.ToInt64();
        }
        
        public override TurnToParameterTypeProxy getTurnToParameterType() {
            int ret = NativeBindings.ITurnToParameterVerticalAngleProxy_getTurnToParameterType(swigCPtr);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            // No range check: an unknown native value becomes an unnamed enum value.
            return (TurnToParameterTypeProxy)ret;
        }

        public virtual double getVerticalAngle() {
            double ret = NativeBindings.ITurnToParameterVerticalAngleProxy_getVerticalAngle(swigCPtr);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            return ret;
        }

        public virtual void setVerticalAngle(double verticalAngle) {
            NativeBindings.ITurnToParameterVerticalAngleProxy_setVerticalAngle(swigCPtr, verticalAngle);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }
    }
}
