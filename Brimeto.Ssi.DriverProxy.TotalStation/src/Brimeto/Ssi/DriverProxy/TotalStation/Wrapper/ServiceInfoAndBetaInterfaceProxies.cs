/*
 * Wraps native service-information, communication-quality and display objects in disposable
 * managed proxies that forward each call through NativeBindings. Each proxy holds a HandleRef to
 * its native pointer plus an ownership flag. Only proxies built with ownership delete the native
 * object on Dispose or finalization, while the static accessors return non-owning views. After
 * each native call the proxy checks NativeBindings.ExceptionState and rethrows any pending
 * exception, so native errors surface as managed exceptions once the call has returned. Derived
 * proxies give their base an upcast pointer, keep the original pointer for their own calls, and
 * chain Dispose to the base.
 */
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IServiceInfoProxy : IDisposable {
  /// <summary>
  /// The proxy itself is the HandleRef wrapper, so the proxy stays reachable while a NativeBindings
  /// call that receives the handle is running, and its finalizer cannot free the native object in
  /// the middle of that call.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this proxy must delete the native object. Dispose clears it before deleting, so a
  /// second Dispose, or the finalizer after an explicit Dispose, does not delete again.
  /// </summary>
  protected bool swigCMemOwn;

  internal IServiceInfoProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets static members pass a possibly null proxy to native code. A null proxy becomes a zero
  /// handle instead of throwing NullReferenceException.
  /// </summary>
  internal static HandleRef GetServiceInfoHandle(IServiceInfoProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization. It then
  /// releases an owned native object on the finalizer thread.
  /// </summary>
  ~IServiceInfoProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock serializes concurrent Dispose calls on one proxy, so the ownership check and the
    // delete happen once.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IServiceInfoProxy(swigCPtr);
        }
        // Zeroing the handle makes later Dispose calls skip the native delete, and it makes any
        // two disposed proxies of this type compare equal.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IServiceInfoProxy)
      equal = (((IServiceInfoProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return equal;
  }

  public override int GetHashCode() {
    // In the default unchecked context the cast keeps only the low 32 bits. For example,
    // 0x1_0000_0010 hashes to 16, so distinct pointers can collide, but Equals still tells them
    // apart.
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Each static getter takes the owning proxy as an argument, asks native code for a sub-object
  /// and wraps it with ownership false. Disposing the result therefore never deletes the native
  /// object, and a zero pointer yields null. The exception check runs after wrapping, so a pending
  /// native exception replaces the return value.
  /// </summary>
  public static INextServiceDateInfoProxy getNextServiceDateInfo(IServiceInfoProxy iObj) {
    IntPtr cPtr = NativeBindings.IServiceInfoProxy_getNextServiceDateInfo(GetServiceInfoHandle(iObj));
    INextServiceDateInfoProxy ret = (cPtr == IntPtr.Zero) ? null : new INextServiceDateInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IRuntimeInfoProxy getRuntimeInfo(IServiceInfoProxy iObj) {
    IntPtr cPtr = NativeBindings.IServiceInfoProxy_getRuntimeInfo(GetServiceInfoHandle(iObj));
    IRuntimeInfoProxy ret = (cPtr == IntPtr.Zero) ? null : new IRuntimeInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IRuntimeLeftInfoProxy getRuntimeLeftInfo(IServiceInfoProxy iObj) {
    IntPtr cPtr = NativeBindings.IServiceInfoProxy_getRuntimeLeftInfo(GetServiceInfoHandle(iObj));
    IRuntimeLeftInfoProxy ret = (cPtr == IntPtr.Zero) ? null : new IRuntimeLeftInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static IServiceRequiredInfoProxy getServiceRequiredInfo(IServiceInfoProxy iObj) {
    IntPtr cPtr = NativeBindings.IServiceInfoProxy_getServiceRequiredInfo(GetServiceInfoHandle(iObj));
    IServiceRequiredInfoProxy ret = (cPtr == IntPtr.Zero) ? null : new IServiceRequiredInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Same non-owning pattern. A null iObj reaches native code as a zero handle.
  /// </summary>
  public static ILaserNeedsServiceInfoProxy getLaserNeedsServiceInfo(IServiceInfoProxy iObj) {
    IntPtr cPtr = NativeBindings.IServiceInfoProxy_getLaserNeedsServiceInfo(GetServiceInfoHandle(iObj));
    ILaserNeedsServiceInfoProxy ret = (cPtr == IntPtr.Zero) ? null : new ILaserNeedsServiceInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ILaserLowPowerRuntimeInfoProxy getLaserLowPowerRuntimeInfo(IServiceInfoProxy iObj) {
    IntPtr cPtr = NativeBindings.IServiceInfoProxy_getLaserLowPowerRuntimeInfo(GetServiceInfoHandle(iObj));
    ILaserLowPowerRuntimeInfoProxy ret = (cPtr == IntPtr.Zero) ? null : new ILaserLowPowerRuntimeInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ILaserHighPowerRuntimeInfoProxy getLaserHighPowerRuntimeInfo(IServiceInfoProxy iObj) {
    IntPtr cPtr = NativeBindings.IServiceInfoProxy_getLaserHighPowerRuntimeInfo(GetServiceInfoHandle(iObj));
    ILaserHighPowerRuntimeInfoProxy ret = (cPtr == IntPtr.Zero) ? null : new ILaserHighPowerRuntimeInfoProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Creates a fresh native object and owns it, so this proxy deletes it on Dispose. The chained
  /// constructor runs before the exception check, so a failed native construction throws only after
  /// the managed proxy exists.
  /// </summary>
  public IServiceInfoProxy() : this(NativeBindings.new_IServiceInfoProxy(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }
}

/// <summary>
/// The base receives the pointer converted by IServiceRequiredInfoProxy_SWIGUpcast, which may
/// differ from cPtr. This class keeps cPtr, so each level calls native code with the pointer of its
/// own type.
/// </summary>
public class IServiceRequiredInfoProxy : IBoolServiceInfo {
  private HandleRef swigCPtr;

  internal IServiceRequiredInfoProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IServiceRequiredInfoProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetServiceRequiredHandle(IServiceRequiredInfoProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IServiceRequiredInfoProxy() {
    Dispose();
  }

  /// <summary>
  /// swigCMemOwn here is the inherited field, so clearing it is the same flag that base.Dispose
  /// later reads.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IServiceRequiredInfoProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // Base disposal runs inside this lock and after this level's handle has been zeroed.
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is IServiceRequiredInfoProxy)
      equal = (((IServiceRequiredInfoProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
}

public class ISsiCommunicationQualityBetaProxy : ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// As with the service-required proxy, the base gets the upcast pointer and this class keeps the
  /// original cPtr for its own native calls.
  /// </summary>
  internal ISsiCommunicationQualityBetaProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiCommunicationQualityBetaProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCommunicationQualityHandle(ISsiCommunicationQualityBetaProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiCommunicationQualityBetaProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiCommunicationQualityBetaProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ISsiCommunicationQualityBetaProxy)
      equal = (((ISsiCommunicationQualityBetaProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void checkCommunicationQuality(double timeout) {
    // The timeout is passed to native code unchanged as a double.
    NativeBindings.ISsiCommunicationQualityBetaProxy_checkCommunicationQuality(swigCPtr, timeout);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void addLinkQualityListener(ILinkQualityListenerProxy listener) {
    // Only the listener's native pointer is passed. This proxy does not store the managed listener
    // object.
    NativeBindings.ISsiCommunicationQualityBetaProxy_addLinkQualityListener(swigCPtr, ILinkQualityListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeLinkQualityListener(ILinkQualityListenerProxy listener) {
    // Converts the listener the same way as addLinkQualityListener, through
    // ILinkQualityListenerProxy.GetCPtr.
    NativeBindings.ISsiCommunicationQualityBetaProxy_removeLinkQualityListener(swigCPtr, ILinkQualityListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Queries an existing interface proxy for this capability through its getCPtr handle. Returns a
  /// non-owning view, or null when native code returns a zero pointer.
  /// </summary>
  public static ISsiCommunicationQualityBetaProxy getSsiCommunicationQualityBeta(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiCommunicationQualityBetaProxy_getSsiCommunicationQualityBeta(ISsiInterfaceProxy.getCPtr(iObj));
    ISsiCommunicationQualityBetaProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiCommunicationQualityBetaProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }
}

public class ISsiDisplayBetaProxy : ISsiInterfaceProxy {
  private HandleRef swigCPtr;

  internal ISsiDisplayBetaProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ISsiDisplayBetaProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetDisplayHandle(ISsiDisplayBetaProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiDisplayBetaProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiDisplayBetaProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ISsiDisplayBetaProxy)
      equal = (((ISsiDisplayBetaProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual IButtonListenerProxy getDefaultButtonListener() {
    // Unlike the static getters there is no zero check, so a zero pointer still produces a
    // non-owning proxy rather than null.
    IButtonListenerProxy ret = new IButtonListenerProxy(NativeBindings.ISsiDisplayBetaProxy_getDefaultButtonListener(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setButtonListener(IButtonListenerProxy listener) {
    // Passes only the listener's native handle, obtained from IButtonListenerProxy.GetHandleRef.
    NativeBindings.ISsiDisplayBetaProxy_setButtonListener(swigCPtr, IButtonListenerProxy.GetHandleRef(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual DisplayElementTypeVector listSupportedElementTypes() {
    // The vector is wrapped with ownership true, so disposing it deletes the native vector. This
    // differs from the non-owning views returned elsewhere.
    DisplayElementTypeVector ret = new DisplayElementTypeVector(NativeBindings.ISsiDisplayBetaProxy_listSupportedElementTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(DisplayElementTypeProxy type) {
    // The two isSupported overloads differ only by enum type. Each passes its enum as an int to a
    // separate entry point, __SWIG_0 here and __SWIG_1 for buttons.
    bool ret = NativeBindings.ISsiDisplayBetaProxy_isSupported__SWIG_0(swigCPtr, (int)type);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ButtonTypeVector listSupportedButtonTypes() {
    // Also an owning vector, like listSupportedElementTypes.
    ButtonTypeVector ret = new ButtonTypeVector(NativeBindings.ISsiDisplayBetaProxy_listSupportedButtonTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isSupported(ButtonTypeProxy type) {
    bool ret = NativeBindings.ISsiDisplayBetaProxy_isSupported__SWIG_1(swigCPtr, (int)type);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual IDisplayElementProxy createDisplayElement(DisplayElementTypeProxy type) {
    // The new element is owned by the returned proxy, so disposing that proxy deletes it. A zero
    // pointer yields null instead of a proxy.
    IntPtr cPtr = NativeBindings.ISsiDisplayBetaProxy_createDisplayElement(swigCPtr, (int)type);
    IDisplayElementProxy ret = (cPtr == IntPtr.Zero) ? null : new IDisplayElementProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void updateDisplay(DisplayElementVector displayElements) {
    // The whole vector is handed over through its native handle from
    // DisplayElementVector.GetNativeHandle.
    NativeBindings.ISsiDisplayBetaProxy_updateDisplay(swigCPtr, DisplayElementVector.GetNativeHandle(displayElements));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void clearDisplay() {
    NativeBindings.ISsiDisplayBetaProxy_clearDisplay(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual bool getIllumination() {
    // Reads the current illumination state from native code, with the usual pending-exception
    // check after the call.
    bool ret = NativeBindings.ISsiDisplayBetaProxy_getIllumination(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setIllumination(bool on) {
    NativeBindings.ISsiDisplayBetaProxy_setIllumination(swigCPtr, on);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiDisplayBetaProxy getSsiDisplayBeta(ISsiInterfaceProxy iObj) {
    // Same lookup pattern as getSsiCommunicationQualityBeta, applied to the display capability:
    // non-owning on success, null on a zero pointer.
    IntPtr cPtr = NativeBindings.ISsiDisplayBetaProxy_getSsiDisplayBeta(ISsiInterfaceProxy.getCPtr(iObj));
    ISsiDisplayBetaProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiDisplayBetaProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }
}

}
