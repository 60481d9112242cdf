// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Root proxy for native joystick-turn objects. It owns the ownership flag, and its statics hand
/// out preset or variable direction proxies.
/// </summary>
public class IJoystickTurnProxy : global::System.IDisposable {
  /// <summary>
  /// This class's own handle, separate from the handles that derived classes keep for their
  /// converted pointers.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Protected so derived proxies share one flag with this class. Whichever Dispose clears it first
  /// is the only one that deletes.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// The only constructor that records cMemoryOwn; derived constructors reach it through base(...).
  /// </summary>
  internal IJoystickTurnProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IJoystickTurnProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IJoystickTurnProxy obj) {
    return GetCPtr(obj);
  }

  ~IJoystickTurnProxy() {
    Dispose();
  }

  /// <summary>
  /// End of the Dispose chain, with no base call. When a derived Dispose has already cleared the
  /// flag, this step only zeroes the handle.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          // Reached only when this proxy still owns the native object, which happens only for a
          // plain IJoystickTurnProxy or for a derived one whose flag was never cleared.
          NativeBindings.delete_IJoystickTurnProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Returns a preset-direction proxy for whatever pointer the native call yields for iObj, or null
  /// on a zero pointer. A null iObj is sent as a zero handle.
  /// </summary>
  public static IJoystickTurnPresetDirectionProxy getJoystickTurnPresetDirection(IJoystickTurnProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.IJoystickTurnProxy_getJoystickTurnPresetDirection(IJoystickTurnProxy.GetCPtr(iObj));
    // Non-owning, so the returned proxy never deletes the native object.
    IJoystickTurnPresetDirectionProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IJoystickTurnPresetDirectionProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Same lookup pattern as above, but for the variable-direction form.
  /// </summary>
  public static IJoystickTurnVariableDirectionProxy getJoystickTurnVariableDirection(IJoystickTurnProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.IJoystickTurnProxy_getJoystickTurnVariableDirection(IJoystickTurnProxy.GetCPtr(iObj));
    IJoystickTurnVariableDirectionProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IJoystickTurnVariableDirectionProxy(cPtr, false);
    // On a pending error, the non-owning proxy already built is dropped and the exception is
    // thrown.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
