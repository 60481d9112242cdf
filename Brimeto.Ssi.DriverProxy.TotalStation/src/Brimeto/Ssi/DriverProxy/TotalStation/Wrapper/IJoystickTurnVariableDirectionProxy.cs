// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Joystick turning with separate horizontal and vertical speeds, plus a native maximum. It is
/// obtained through IJoystickTurnProxy.getJoystickTurnVariableDirection.
/// </summary>
public class IJoystickTurnVariableDirectionProxy : IJoystickTurnProxy {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// IJoystickTurnProxy gets the converted pointer and ownership flag, while cPtr stays here for
  /// the speed calls.
  /// </summary>
  internal IJoystickTurnVariableDirectionProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IJoystickTurnVariableDirectionProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IJoystickTurnVariableDirectionProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IJoystickTurnVariableDirectionProxy obj) {
    return GetCPtr(obj);
  }

  ~IJoystickTurnVariableDirectionProxy() {
    Dispose();
  }

  /// <summary>
  /// After this override clears the shared flag, IJoystickTurnProxy.Dispose zeroes its handle
  /// without a second delete.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Set false before delete_IJoystickTurnVariableDirectionProxy, which keeps the base from
          // deleting the same object again.
          swigCMemOwn = false;
          NativeBindings.delete_IJoystickTurnVariableDirectionProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Read from native on every call and never cached. The setters below do not compare against it.
  /// </summary>
  public virtual double getMaximumSpeed() {
    double ret = NativeBindings.IJoystickTurnVariableDirectionProxy_getMaximumSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Returns whatever horizontal speed the native object currently holds, not necessarily the last
  /// value sent.
  /// </summary>
  public virtual double getHorizontalSpeed() {
    double ret = NativeBindings.IJoystickTurnVariableDirectionProxy_getHorizontalSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Passed through unchecked. Any limit or sign rule can only show up as the exception thrown
  /// after the call.
  /// </summary>
  public virtual void setHorizontalSpeed(double speed) {
    NativeBindings.IJoystickTurnVariableDirectionProxy_setHorizontalSpeed(swigCPtr, speed);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Like the horizontal getter, a pending native error replaces the return value with an
  /// exception.
  /// </summary>
  public virtual double getVerticalSpeed() {
    double ret = NativeBindings.IJoystickTurnVariableDirectionProxy_getVerticalSpeed(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The vertical axis is set independently. Setting one axis does not touch the other here.
  /// </summary>
  public virtual void setVerticalSpeed(double speed) {
    NativeBindings.IJoystickTurnVariableDirectionProxy_setVerticalSpeed(swigCPtr, speed);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
