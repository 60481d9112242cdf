// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Joystick turning toward a preset direction at a settable speed. It extends IJoystickTurnProxy,
/// whose static getJoystickTurnPresetDirection creates these as non-owning proxies.
/// </summary>
public class IJoystickTurnPresetDirectionProxy : IJoystickTurnProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// IJoystickTurnProxy stores the converted pointer and the ownership flag, and this class keeps
  /// cPtr for the preset calls.
  /// </summary>
  internal IJoystickTurnPresetDirectionProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IJoystickTurnPresetDirectionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IJoystickTurnPresetDirectionProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IJoystickTurnPresetDirectionProxy obj) {
    return GetCPtr(obj);
  }

  ~IJoystickTurnPresetDirectionProxy() {
    Dispose();
  }

  /// <summary>
  /// Locked and repeatable. Because the flag is cleared before
  /// delete_IJoystickTurnPresetDirectionProxy, IJoystickTurnProxy.Dispose then skips its own delete
  /// and only zeroes its handle.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_IJoystickTurnPresetDirectionProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Reads the limit from native. Nothing in this class checks setSpeed against it.
  /// </summary>
  public virtual double getMaximumSpeed() {
    double ret = NativeBindings.IJoystickTurnPresetDirectionProxy_getMaximumSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual double getSpeed() {
    double ret = NativeBindings.IJoystickTurnPresetDirectionProxy_getSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The speed is passed unchanged, with no range check here. For example, a value above
  /// getMaximumSpeed still reaches the native call as given.
  /// </summary>
  public virtual void setSpeed(double speed) {
    NativeBindings.IJoystickTurnPresetDirectionProxy_setSpeed(swigCPtr, speed);
    // A native rejection of the value only shows up as the exception thrown here.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The native int is cast to the enum without validation, so a number with no named member
  /// arrives as an unnamed DirectionPresetProxy value.
  /// </summary>
  public virtual DirectionPresetProxy getDirectionPreset() {
    DirectionPresetProxy ret = (DirectionPresetProxy)NativeBindings.IJoystickTurnPresetDirectionProxy_getDirectionPreset(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setDirectionPreset(DirectionPresetProxy directionPreset) {
    // Sends the enum's underlying int, so any value of the type, named or not, goes through
    // unchecked.
    NativeBindings.IJoystickTurnPresetDirectionProxy_setDirectionPreset(swigCPtr, (int)directionPreset);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
