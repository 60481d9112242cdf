/*
 * Wraps a native panorama estimate object behind a pointer handle so managed code can read images
 * completed, images total and a time estimate. Each query passes swigCPtr to a VisionNative entry
 * point and then rethrows any exception the native call left pending. Dispose, called directly or
 * from the finalizer, hands the pointer to the native delete entry point only while swigCMemOwn is
 * set, and then zeroes the handle.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;

  public class IPanoramaEstimateProxy : IDisposable {
    /// <summary>
    /// HandleRef keeps this wrapper reachable while a native call that receives it is running; the
    /// handle is zero after Dispose.
    /// </summary>
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    public IPanoramaEstimateProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    public static HandleRef getCPtr(IPanoramaEstimateProxy obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IPanoramaEstimateProxy() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          // Clearing the flag before the delete call means a later Dispose never deletes again,
          // even if this call throws.
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_IPanoramaEstimateProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is IPanoramaEstimateProxy) {
        IPanoramaEstimateProxy other = (IPanoramaEstimateProxy)obj;
      equal = (swigCPtr.Handle == other.swigCPtr.Handle);
      }
      return equal;
    }

    public override int GetHashCode() {
      // Wrappers that are equal under Equals share a handle and so a hash; the int cast keeps only
      // the low 32 bits, so handle 0x100000010 hashes to 16.
      return (int)swigCPtr.Handle.ToInt64();
    }

    public virtual int getImagesCompleted() {
      int ret = VisionNative.CSharp_IPanoramaEstimateProxy_getImagesCompleted(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual int getImagesTotal() {
      int ret = VisionNative.CSharp_IPanoramaEstimateProxy_getImagesTotal(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public virtual Brimeto.Ssi.DriverProxy.Common.Wrapper.TimeEstimateProxy getTimeEstimate() {
      // The wrapper is built with ownership false, so disposing it never deletes the native time
      // estimate.
      Brimeto.Ssi.DriverProxy.Common.Wrapper.TimeEstimateProxy ret = new Brimeto.Ssi.DriverProxy.Common.Wrapper.TimeEstimateProxy(VisionNative.CSharp_IPanoramaEstimateProxy_getTimeEstimate(swigCPtr), false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }
  }
}
