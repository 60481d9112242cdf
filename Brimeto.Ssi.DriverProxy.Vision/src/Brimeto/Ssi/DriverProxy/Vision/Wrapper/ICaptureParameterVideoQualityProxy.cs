using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{

    ///SWIG Wrapper class for Brimeto.DriverProxy.Vision.CaptureParameterVideoQuality.
    /// Delegates the functionality of the parameter to the real implementation found in the native library.
    public class ICaptureParameterVideoQualityProxy : ICaptureParameterProxy
    {
        /// <summary>
        /// Pointer typed for the video quality class. It can differ from the upcast pointer that
        /// ICaptureParameterProxy keeps.
        /// </summary>
        private HandleRef oh;

        /// <summary>
        /// Construct the wrapper instance from native handle.
        /// </summary>
        /// <param name="cPtr">Pointer to instance returned by native function call.</param>
        /// <param name="cMemoryOwn">Indicates if proxy owns the internal instance.</param>
        public ICaptureParameterVideoQualityProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_ICaptureParameterVideoQualityProxy_SWIGUpcast(cPtr), cMemoryOwn)
        {
            // cMemoryOwn goes to the base class, which stores the ownership flag that Dispose
            // reads below.
            this.oh = new HandleRef(this, cPtr);
        }

        ///SWIG accessor method for underlying handle. Needed by other SWIG code.
        public static HandleRef getCPtr(ICaptureParameterVideoQualityProxy obj)
        {
            // A null proxy gives a zero handle rather than an exception.
            return ((object)obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.oh;
        }

        ///Finalizer automatically triggers proper disposal of owned instances.
        ~ICaptureParameterVideoQualityProxy()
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
                        // Cleared before the native delete and before base.Dispose, so ownership
                        // is given up exactly once.
                        swigCMemOwn = false;
                        VisionNative.CSharp_delete_ICaptureParameterVideoQualityProxy(oh);
                    }
                    this.oh = new HandleRef(null, global::System.IntPtr.Zero);
                }
                global::System.GC.SuppressFinalize(this);
                // Base cleanup runs only after this class has released its own native object.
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
            ICaptureParameterVideoQualityProxy other = obj as ICaptureParameterVideoQualityProxy;
            if(other != null){
                // Equal only when both wrappers point at the same native object. A wrapper of a
                // different proxy type around the same object does not compare equal.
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
            // Only the low 32 bits of the pointer are kept, e.g. 0x2_0000_0100 hashes to 0x100.
            // Equal pointers still give equal hashes.
            return (int)this.oh.Handle.ToInt64();
        }

        public virtual double getVideoQuality() {
            // The native error check runs before the value is returned, so a failed read throws
            // instead of returning a value.
            double ret = VisionNative.CSharp_ICaptureParameterVideoQualityProxy_getVideoQuality(oh);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        public virtual void setVideoQuality(double quality) {
            VisionNative.CSharp_ICaptureParameterVideoQualityProxy_setVideoQuality(oh, quality);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

    }

}
