/*
 * Wraps a native capture object of the property kind and adds nothing beyond disposal and
 * address-based equality. It declares no finalizer of its own.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
public class IImagePropertyCaptureProxy : ICaptureProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImagePropertyCaptureProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyCaptureProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyCaptureProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : obj.swigCPtr;
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != System.IntPtr.Zero) {
        // Instead of a native delete, an owning wrapper throws MethodAccessException; the flag is
        // cleared first, so a second Dispose skips the throw, zeroes the handle and reaches
        // base.Dispose.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          throw new global::System.MethodAccessException("C++ destructor does not have public access");
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyCaptureProxy) {
      // Two wrappers are equal when they wrap the same native address.
      equal = (((IImagePropertyCaptureProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
    } else {
      equal = false;
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

}

}
