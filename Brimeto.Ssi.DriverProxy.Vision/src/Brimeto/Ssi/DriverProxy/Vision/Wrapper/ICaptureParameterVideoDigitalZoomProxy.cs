using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{

    ///SWIG Wrapper class for Brimeto.DriverProxy.Vision.CaptureParameterVideoDigitalZoom.
    /// Delegates the functionality of the parameter to the real implementation found in the native library.
    public class ICaptureParameterVideoDigitalZoomProxy : IVideoCaptureParameterProxy
    {
        /// <summary>
        /// Holds the pointer as passed to the constructor, typed for this class. The base class
        /// keeps its own upcast pointer.
        /// </summary>
        private HandleRef oh;

        /// <summary>
        /// Construct the wrapper instance from native handle.
        /// </summary>
        /// <param name="cPtr">Pointer to instance returned by native function call.</param>
        /// <param name="cMemoryOwn">Indicates if proxy owns the internal instance.</param>
        public ICaptureParameterVideoDigitalZoomProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterVideoDigitalZoomProxy_SWIGUpcast(cPtr), cMemoryOwn)
        {
            // The base class gets the pointer upcast to its native type, which need not equal
            // cPtr. Calls specific to this class must go through oh.
            this.oh = new HandleRef(this, cPtr);
        }

        ///SWIG accessor method for underlying handle. Needed by other SWIG code.
        public static HandleRef getCPtr(ICaptureParameterVideoDigitalZoomProxy obj)
        {
            // A null proxy maps to a zero handle for the native side.
            return ((object)obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.oh;
        }

        ///Finalizer automatically triggers proper disposal of owned instances.
        ~ICaptureParameterVideoDigitalZoomProxy()
        {
            Dispose();
        }

        /// <summary>
        /// Dispose owned instance, if applicable.
        /// </summary>
        public override void Dispose()
        {
            lock(this)
            {
                if(this.oh.Handle != global::System.IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        // Cleared before base.Dispose runs, so the inherited flag no longer claims
                        // ownership once this class has deleted the native object.
                        swigCMemOwn = false;
                        VisionNative.CSharp_delete_ICaptureParameterVideoDigitalZoomProxy(oh);
                    }
                    this.oh = new HandleRef(null, global::System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
                // Runs last, after this class has released its native object, and inside the same
                // lock.
                base.Dispose();
            }
        }

        /// Note that the == operator in SWIG generated proxy do not exist and therefore
        /// the following code fragment would lead to unexpected (if not to say WRONG) results:
        ///
        /// ICaptureParameterProxy left = ..
        /// ICaptureParameterProxy right = ..
        ///
        /// Brimeto.Brasatec.Interfaces.Portable.ICaptureParameter unwrappedLeft = ..
        /// Brimeto.Brasatec.Interfaces.Portable.ICaptureParameter unwrappedRight = ..
        ///
        /// Boolean AreEqual = (left == right); <- This WILL fail in our case..
        ///
        /// To overcome the issue above the equality between proxy instances need to be expressed in terms of
        /// the underlying native instance.
        override public bool Equals(object obj){
            bool ret = false;
            ICaptureParameterVideoDigitalZoomProxy other = obj as ICaptureParameterVideoDigitalZoomProxy;
            if(other != null){
                // Identity is the native pointer, so two wrappers of one native object are equal.
                // obj must be this proxy type or a subclass of it; any other type never matches.
                ret = (other.oh.Handle.ToInt64() == this.oh.Handle.ToInt64());
            }
            return ret;
        }

        /// <summary>
        /// Supplies a hash code for this instance derived from the pointer to the underlying native instance.
        /// </summary>
        /// <returns>Hash code of the native instance pointer.</returns>
        public override int GetHashCode()
        {
            // In an unchecked context the cast keeps the low 32 bits, so 0x1_0000_0040 hashes to
            // 0x40. Equal handles always give equal hashes, which keeps this in step with Equals.
            return (int)this.oh.Handle.ToInt64();
        }

        public virtual int getNumberOfSteps() {
            // Zoom calls use oh, this class's own pointer, not the upcast pointer held by the
            // base.
            int ret = VisionNative.CSharp_ICaptureParameterVideoDigitalZoomProxy_getNumberOfSteps(oh);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        public virtual int getZoomStep() {
            int ret = VisionNative.CSharp_ICaptureParameterVideoDigitalZoomProxy_getZoomStep(oh);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        public virtual void setZoomStep(int step) {
            VisionNative.CSharp_ICaptureParameterVideoDigitalZoomProxy_setZoomStep(oh, step);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        public virtual double getMagnification(int zoomStep) {
            double ret = VisionNative.CSharp_ICaptureParameterVideoDigitalZoomProxy_getMagnification(oh, zoomStep);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

    }

}
