/*
 * Wraps a native panoramic capture parameter as a subclass of the capture parameter wrapper. The
 * constructor gives the base class an upcast pointer and keeps the original pointer for this
 * class, so each layer holds its own native address. Dispose deletes through this class's native
 * deleter when owned, clears the shared ownership flag, and then runs the base Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  /// <summary>
  /// The interface to a capture parameter of a single Panoramic image.
  /// </summary>
  /// <remarks>
  /// The capture parameter is used to control the capturing of the Panorama image.
  /// </remarks>
  public class IPanoramicCaptureParameterProxy : ICaptureParameterProxy {
    /// <summary>
    /// Address of the panoramic parameter itself; the base class holds the upcast address, which
    /// may differ.
    /// </summary>
    private HandleRef swigCPtr;

    internal IPanoramicCaptureParameterProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IPanoramicCaptureParameterProxy_SWIGUpcast(cPtr), cMemoryOwn) {
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr2(IPanoramicCaptureParameterProxy obj) {
      return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) :
      obj.swigCPtr;
    }

    ~IPanoramicCaptureParameterProxy() {
      Dispose();
    }

    public override void Dispose() {
      lock(this) {
        // swigCMemOwn is the inherited flag, so clearing it here also affects the base class.
        if (swigCPtr.Handle != global::System.IntPtr.Zero && swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IPanoramicCaptureParameterProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
        global::System.GC.SuppressFinalize(this);
        base.Dispose();
      }
    }
    public override bool Equals(object obj) {
      if (this == obj)
        return true;
      var p = obj as IPanoramicCaptureParameterProxy;
      if (p == null)
        return false;
      // Compares the panoramic addresses, not the upcast ones held by the base class.
      return ((global::System.IntPtr)((IPanoramicCaptureParameterProxy)obj).swigCPtr.Handle).ToInt64 () == ((global::System.IntPtr)this.swigCPtr.Handle).ToInt64 ();
    }

    public override int GetHashCode() {
      return (int) ((global::System.IntPtr)swigCPtr.Handle).ToInt64();
    }
  }
}
