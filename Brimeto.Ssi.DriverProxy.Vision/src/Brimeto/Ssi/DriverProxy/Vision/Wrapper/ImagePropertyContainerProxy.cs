/*
 * Wraps a native container of imaging properties keyed by ImagingPropertyTypeProxy values. Callers
 * can list the supported types, ask whether a type is present, fetch a property and add one, each
 * through a VisionNative call that is followed by a rethrow of any pending native exception.
 * Dispose deletes the native container only when the wrapper owns it; the public constructor
 * creates an owned one.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;

  public class ImagePropertyContainerProxy : IDisposable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    public ImagePropertyContainerProxy(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    public static HandleRef getCPtr(ImagePropertyContainerProxy obj) {
      // A null wrapper maps to a zero pointer, which is what native calls receive when null is
      // passed in, for example to addProperty.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ImagePropertyContainerProxy() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ImagePropertyContainerProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj) {
      bool equal = false;
      if (obj is ImagePropertyContainerProxy) {
        ImagePropertyContainerProxy other = (ImagePropertyContainerProxy)obj;
      // Equality compares only the native pointers, so two wrappers of one object are equal
      // whatever their ownership, and two disposed wrappers are equal too.
      equal = (swigCPtr.Handle == other.swigCPtr.Handle);
      }
      return equal;
    }

    public override int GetHashCode() {
      return (int)swigCPtr.Handle.ToInt64();
    }

    public ImagePropertyContainerProxy() : this(VisionNative.CSharp_new_ImagePropertyContainerProxy(), true) {
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }

    public ImagingPropertyTypeVector listSupportedPropertyTypes() {
      // The returned vector is owned by the caller and deletes its native storage when disposed.
      ImagingPropertyTypeVector ret = new ImagingPropertyTypeVector(VisionNative.CSharp_ImagePropertyContainerProxy_listSupportedPropertyTypes(swigCPtr), true);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public bool hasProperty(ImagingPropertyTypeProxy type) {
      // The enum travels to native code as its int value.
      bool ret = VisionNative.CSharp_ImagePropertyContainerProxy_hasProperty(swigCPtr, (int)type);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public IImagingPropertyProxy getProperty(ImagingPropertyTypeProxy type) {
      IntPtr cPtr = VisionNative.CSharp_ImagePropertyContainerProxy_getProperty(swigCPtr, (int)type);
      // A zero pointer yields null; otherwise a new wrapper without ownership is returned on each
      // call, so disposing it never deletes the property.
      IImagingPropertyProxy ret = (cPtr == IntPtr.Zero) ? null : new IImagingPropertyProxy(cPtr, false);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public void addProperty(IImagingPropertyProxy imageProperty) {
      // The ownership flag of imageProperty is not changed here, so if that wrapper owns its
      // native object it still deletes it on its own Dispose.
      VisionNative.CSharp_ImagePropertyContainerProxy_addProperty(swigCPtr, IImagingPropertyProxy.getCPtr(imageProperty));
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }
  }
}
