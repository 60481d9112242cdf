/*
 * Exposes native target handling to managed code. After getSsiTargets looks the capability up on a
 * generic interface proxy, callers can register change listeners, query supported target types,
 * create a target and set it, or read the current one. Each call passes the stored native pointer
 * to a NativeBindings function and rethrows any exception the native side left pending. Ownership
 * differs by method: createTarget and listSupportedTargetTypes return objects the caller must
 * dispose. getCurrentTarget and the lookup return non-owning proxies.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ISsiTargetsProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  /// <summary>
  /// This type's native pointer; the base holds the upcast one.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  internal ISsiTargetsProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiTargetsProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetHandle(ISsiTargetsProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiTargetsProxy() {
    Dispose();
  }

  /// <summary>
  /// Repeat calls do no harm. The owned flag is cleared before the delete and the handle is zeroed
  /// after it, so the finalizer's later call deletes nothing.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiTargetsProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiTargetsProxy) && (((ISsiTargetsProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
  }

  public override int GetHashCode() {
    // Truncates the pointer to int, so equal handles give equal hashes.
    return (int)swigCPtr.Handle.ToInt64();
  }
  
public virtual void addTargetChangedListener(ITargetChangedListenerProxy listener) {
    // Passes only the listener's native pointer, obtained through GetCPtr.
    NativeBindings.ISsiTargetsProxy_addTargetChangedListener(swigCPtr, ITargetChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeTargetChangedListener(ITargetChangedListenerProxy listener) {
    NativeBindings.ISsiTargetsProxy_removeTargetChangedListener(swigCPtr, ITargetChangedListenerProxy.GetCPtr(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual TargetTypeVector listSupportedTargetTypes() {
    // The returned vector proxy owns its native vector and frees it when disposed.
    TargetTypeVector ret = new TargetTypeVector(NativeBindings.ISsiTargetsProxy_listSupportedTargetTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual bool isTargetSupported(TargetTypeProxy targetType) {
    bool ret = NativeBindings.ISsiTargetsProxy_isTargetSupported(swigCPtr, (int)targetType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ITargetProxy createTarget(TargetTypeProxy targetType) {
    global::System.IntPtr cPtr = NativeBindings.ISsiTargetsProxy_createTarget(swigCPtr, (int)targetType);
    // A zero pointer yields null. Otherwise the caller owns the new target, and disposing the
    // proxy deletes it.
    ITargetProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ITargetProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual ITargetProxy getCurrentTarget() {
    // There is no zero check, and the proxy does not own the target, so disposing it leaves the
    // native current target in place.
    ITargetProxy ret = new ITargetProxy(NativeBindings.ISsiTargetsProxy_getCurrentTarget(swigCPtr), false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setTarget(ITargetProxy target) {
    // GetHandle maps a null target to a zero handle, and native code receives that.
    NativeBindings.ISsiTargetsProxy_setTarget(swigCPtr, ITargetProxy.GetHandle(target));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static ISsiTargetsProxy getSsiTargets(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiTargetsProxy_getSsiTargets(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Returns null on a zero pointer. The non-owning proxy never deletes the native object.
    ISsiTargetsProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiTargetsProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
