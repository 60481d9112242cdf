/*
 * Wraps a native video-streaming update event object held by pointer, and frees it on Dispose or
 * finalization only when this wrapper owns it. The public constructor builds the native object
 * from an image-capture wrapper and takes ownership, while getImageCapture hands back a wrapper
 * that does not own what it points to. After each native call, an exception left pending by
 * VisionNative is raised on the managed side.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{
    public class VideoStreamingUpdateEventProxy : IDisposable
    {
        /// <summary>
        /// The HandleRef keeps this wrapper reachable while the pointer is in use by a native call.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// When true, Dispose deletes the native object; when false, the memory belongs to someone
        /// else.
        /// </summary>
        protected bool swigCMemOwn;

        public VideoStreamingUpdateEventProxy(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        public static HandleRef getCPtr(VideoStreamingUpdateEventProxy obj)
        {
            // Null maps to a zero handle, so native code receives a null pointer instead of a
            // managed exception.
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~VideoStreamingUpdateEventProxy()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            lock (this)
            {
                // A zero handle means the object is already disposed, so calling Dispose again
                // does nothing.
                if (swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        VisionNative.CSharp_delete_VideoStreamingUpdateEventProxy(swigCPtr);
                    }
                    // The handle is zeroed whether or not the object was owned, so later calls
                    // pass a null pointer.
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        public override bool Equals(object obj)
        {
            bool flag = false;
            if (obj != null)
            {
                // Equality is by native address, so two wrappers around one pointer are equal even
                // if only one owns it.
                if (obj is VideoStreamingUpdateEventProxy videoStreamingUpdateEventProxy && swigCPtr.Handle.ToInt64() == (obj as VideoStreamingUpdateEventProxy).swigCPtr.Handle.ToInt64())
                {
                    flag = true;
                }

                return flag;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // The address is truncated to 32 bits; wrappers that are equal still share a hash.
            return (int)swigCPtr.Handle.ToInt64();
        }

        public VideoStreamingUpdateEventProxy(IImageCaptureProxy imageCapture)
            : this(VisionNative.CSharp_new_VideoStreamingUpdateEventProxy(IImageCaptureProxy.getCPtr(imageCapture)), cMemoryOwn: true)
        {
            if (VisionNative.PendingExceptionHelper.HasPendingException)
            {
                throw VisionNative.PendingExceptionHelper.TakePendingException();
            }
        }

        public IImageCaptureProxy getImageCapture()
        {
            // Ownership is false, so disposing the returned wrapper leaves the native capture
            // object alive.
            IImageCaptureProxy result = new IImageCaptureProxy(VisionNative.CSharp_VideoStreamingUpdateEventProxy_getImageCapture(swigCPtr), cMemoryOwn: false);
            if (VisionNative.PendingExceptionHelper.HasPendingException)
            {
                throw VisionNative.PendingExceptionHelper.TakePendingException();
            }

            return result;
        }
    }
}
