/*
 * Wraps native imaging-property objects in managed classes. IImagingPropertyProxy holds a handle
 * to the native base object, and each subclass keeps a second handle to its own native type while
 * passing the upcast pointer to the base. Callers get a specific kind of property either by
 * constructing a subclass or through the static get methods on the base. Those methods ask native
 * code for the typed pointer and wrap it without ownership. Each native call is followed by a
 * pending-exception check, so errors raised natively surface as managed exceptions. Ownership
 * travels in the shared swigCMemOwn flag, which each subclass Dispose clears before calling the
 * base Dispose.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
/// <summary>
/// Typed view of an intrinsic property. Besides lifetime handling, it adds only a static accessor
/// that hands out the contract-level counterpart.
/// </summary>
public class IImagePropertyIntrinsicProxy : IImagingPropertyProxy {
  /// <summary>
  /// Pointer to the native object as its own type. It is separate from the base's private handle,
  /// which holds the upcast pointer.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer and the ownership flag, and this class keeps the raw
  /// pointer. HandleRef ties the pointer to this wrapper, so the wrapper is not collected while a
  /// native call that takes the handle is running.
  /// </summary>
  public IImagePropertyIntrinsicProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyIntrinsicProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero handle for null, so static helpers can pass a null wrapper to native code
  /// without checking for null themselves.
  /// </summary>
  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyIntrinsicProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs Dispose when the caller never did. Dispose then suppresses finalization.
  /// </summary>
  ~IImagePropertyIntrinsicProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        // The native object is deleted only when this wrapper owns it. Wrappers built with
        // cMemoryOwn false, such as those returned by the static accessors, just drop the handle.
        if (swigCMemOwn) {
          // The shared flag is cleared before the delete, so the base Dispose called below skips
          // its own delete and the native object is freed once, through this type's delete call.
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyIntrinsicProxy(swigCPtr);
        }
        // Zeroing the handle turns a second Dispose, whether from user code or the finalizer, into
        // a no-op at this level.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      // The base then zeroes its own upcast handle. Its ownership flag is false by this point
      // whenever this level held the handle.
      base.Dispose();
    }
  }

  /// <summary>
  /// Wrappers are equal when they hold the same native pointer, so two distinct managed instances
  /// over one native object compare equal. Any other type, or null, gives false.
  /// </summary>
  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyIntrinsicProxy) {
      IImagePropertyIntrinsicProxy intrinsicPropertyObj = obj as IImagePropertyIntrinsicProxy;
      // Try to compare with the underlying cpp object.
      equal = this.swigCPtr.Handle.ToInt64() == ((IImagePropertyIntrinsicProxy)obj).swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  /// <summary>
  /// Uses the same pointer as Equals, so equal wrappers hash alike. The 64-bit value is cast to
  /// int, which in the default unchecked context keeps the low 32 bits: a handle of 0x1_0000_0010
  /// hashes to 16.
  /// </summary>
  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Asks native code for the contract-level property behind iObj and wraps it without ownership,
  /// so disposing the result never deletes the native object. A null iObj is sent as a zero handle,
  /// and a zero result gives null.
  /// </summary>
  public static Brimeto.ContractsProxy.Wrapper.IIntrinsicImagePropertyProxy getContractProperty(IImagePropertyIntrinsicProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagePropertyIntrinsicProxy_getContractProperty(IImagePropertyIntrinsicProxy.getCPtr(iObj));
    Brimeto.ContractsProxy.Wrapper.IIntrinsicImagePropertyProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new Brimeto.ContractsProxy.Wrapper.IIntrinsicImagePropertyProxy(cPtr, false);
    // The wrapper is built before this check. If native code reported an error, the exception is
    // thrown and the unowned wrapper is left for the collector.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

/// <summary>
/// Typed view of JPEG settings, exposing the quality value of the native object.
/// </summary>
public class IImagePropertyJpegSettingsProxy : IImagingPropertyProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImagePropertyJpegSettingsProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyJpegSettingsProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyJpegSettingsProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyJpegSettingsProxy() {
    Dispose();
  }

  /// <summary>
  /// Follows the same order as the other subclasses: its own delete, clearing the shared flag,
  /// zeroing the handle, then the base Dispose.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyJpegSettingsProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyJpegSettingsProxy) {
      IImagePropertyJpegSettingsProxy jpegSettingsPropertyObj = obj as IImagePropertyJpegSettingsProxy;
      // Try to compare with the underlying cpp object.
      equal = this.swigCPtr.Handle.ToInt64() == ((IImagePropertyJpegSettingsProxy)obj).swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Reads the value from the native object on every call, with nothing cached. A native error is
  /// rethrown as a managed exception instead of returning the value.
  /// </summary>
  public virtual double getQuality() {
    double ret = VisionNative.CSharp_IImagePropertyJpegSettingsProxy_getQuality(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
}

/// <summary>
/// Typed view of an optical zoom step property.
/// </summary>
public class IImagePropertyOpticalZoomStepProxy : IImagingPropertyProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImagePropertyOpticalZoomStepProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyOpticalZoomStepProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyOpticalZoomStepProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyOpticalZoomStepProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyOpticalZoomStepProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyOpticalZoomStepProxy) {
      IImagePropertyOpticalZoomStepProxy opticalZoomPropertyObj = obj as IImagePropertyOpticalZoomStepProxy;
      // Try to compare with the underlying cpp object.
      equal = this.swigCPtr.Handle.ToInt64() == ((IImagePropertyOpticalZoomStepProxy)obj).swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Reads the step straight from the native object each time it is called.
  /// </summary>
  public virtual int getZoomStep() {
    int ret = VisionNative.CSharp_IImagePropertyOpticalZoomStepProxy_getZoomStep(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
}

/// <summary>
/// Typed view of a white balance property.
/// </summary>
public class IImagePropertyWhiteBalanceProxy : IImagingPropertyProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  public IImagePropertyWhiteBalanceProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(VisionNative.CSharp_IImagePropertyWhiteBalanceProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IImagePropertyWhiteBalanceProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagePropertyWhiteBalanceProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagePropertyWhiteBalanceProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagePropertyWhiteBalanceProxy) {
      IImagePropertyWhiteBalanceProxy whiteBalanceObj = obj as IImagePropertyWhiteBalanceProxy;
      // Try to compare with the underlying cpp object.
      equal = this.swigCPtr.Handle.ToInt64() == ((IImagePropertyWhiteBalanceProxy)obj).swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual WhiteBalanceTypeProxy getWhiteBalanceType() {
    // The native integer is cast to WhiteBalanceTypeProxy with no range check, so a value that has
    // no named member still comes back as that enum type.
    WhiteBalanceTypeProxy ret = (WhiteBalanceTypeProxy)VisionNative.CSharp_IImagePropertyWhiteBalanceProxy_getWhiteBalanceType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
}

/// <summary>
/// Managed root of the property hierarchy. Its handle points at the native base object, and
/// swigCMemOwn is protected so subclasses can take over ownership during Dispose.
/// </summary>
public class IImagingPropertyProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True while disposing this wrapper should delete the native object. It is cleared when the
  /// delete happens, at whichever level runs it first.
  /// </summary>
  protected bool swigCMemOwn;

  public IImagingPropertyProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IImagingPropertyProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IImagingPropertyProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes through the base delete call only while swigCMemOwn is still set. After a subclass
  /// Dispose has deleted the object, the flag is already false here, so this level only drops its
  /// handle.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IImagingPropertyProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Also accepts subclass instances. It compares this base-level handle, which for a subclass
  /// holds the upcast pointer rather than the subclass's own pointer.
  /// </summary>
  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IImagingPropertyProxy) {
      IImagingPropertyProxy propertyObj = obj as IImagingPropertyProxy;
      // Try to compare with the underlying cpp object.
      equal = this.swigCPtr.Handle.ToInt64() == ((IImagingPropertyProxy)obj).swigCPtr.Handle.ToInt64();
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)this.swigCPtr.Handle.ToInt64();
  }

  public virtual ImagingPropertyTypeProxy getImagingPropertyType() {
    // The native integer is cast to ImagingPropertyTypeProxy with no range check.
    ImagingPropertyTypeProxy ret = (ImagingPropertyTypeProxy)VisionNative.CSharp_IImagingPropertyProxy_getImagingPropertyType(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Returns an owning wrapper, so disposing it, or letting the finalizer run, frees the native
  /// copy. The result is typed as the base class, and the static accessors below give typed,
  /// non-owning views over it.
  /// </summary>
  public virtual IImagingPropertyProxy clone() {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_clone(swigCPtr);
    IImagingPropertyProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagingPropertyProxy(cPtr, true);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Each static accessor follows one pattern: pass iObj's base handle, which is zero for null, get
  /// back the typed native pointer, wrap it without ownership or return null on zero, then rethrow
  /// any native error. Disposing the returned wrapper never frees the native object.
  /// </summary>
  public static IImagePropertyCameraSpecsProxy getImagePropertyCameraSpecs(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyCameraSpecs(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyCameraSpecsProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyCameraSpecsProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImagePropertyExtrinsicCameraRelativeToTelescopeProxy getImagePropertyExtrinsicCameraRelativeToTelescope(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicCameraRelativeToTelescope(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyExtrinsicCameraRelativeToTelescopeProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyExtrinsicCameraRelativeToTelescopeProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy getImagePropertyExtrinsicTelescopeRelativeToInstrument(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicTelescopeRelativeToInstrument(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The result can be passed to IImagePropertyIntrinsicProxy.getContractProperty to reach the
  /// contract-level property.
  /// </summary>
  public static IImagePropertyIntrinsicProxy getImagePropertyIntrinsic(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyIntrinsic(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyIntrinsicProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyIntrinsicProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImagePropertyIntrinsicDistortionProxy getImagePropertyIntrinsicDistortion(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyIntrinsicDistortion(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyIntrinsicDistortionProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyIntrinsicDistortionProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImagePropertyIntrinsicImageProxy getImagePropertyIntrinsicImage(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyIntrinsicImage(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyIntrinsicImageProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyIntrinsicImageProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The returned wrapper exposes getWhiteBalanceType for reading the value.
  /// </summary>
  public static IImagePropertyWhiteBalanceProxy getImagePropertyWhiteBalance(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyWhiteBalance(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyWhiteBalanceProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyWhiteBalanceProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImagePropertyDigitalZoomStepProxy getImagePropertyDigitalZoomStep(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyDigitalZoomStep(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyDigitalZoomStepProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyDigitalZoomStepProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The returned wrapper exposes getZoomStep for reading the step.
  /// </summary>
  public static IImagePropertyOpticalZoomStepProxy getImagePropertyOpticalZoomStep(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyOpticalZoomStep(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyOpticalZoomStepProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyOpticalZoomStepProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static ICameraImagePropertyCameraIdProxy getCameraImagePropertyCameraId(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getCameraImagePropertyCameraId(IImagingPropertyProxy.getCPtr(iObj));
    ICameraImagePropertyCameraIdProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICameraImagePropertyCameraIdProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public static IImagePropertyFlipProxy getImagePropertyFlip(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getImagePropertyFlip(IImagingPropertyProxy.getCPtr(iObj));
    IImagePropertyFlipProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IImagePropertyFlipProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// As in every accessor, a zero native pointer gives null rather than an empty wrapper, so the
  /// result needs a null check before use.
  /// </summary>
  public static ICameraImagePropertyOrientationProxy getCameraImagePropertyOrientation(IImagingPropertyProxy iObj) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IImagingPropertyProxy_getCameraImagePropertyOrientation(IImagingPropertyProxy.getCPtr(iObj));
    ICameraImagePropertyOrientationProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICameraImagePropertyOrientationProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
}

}
