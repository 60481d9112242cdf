/*
 * Wraps a native joystick interface: callers query the supported turn types, create a turn object
 * for one type, start the joystick with it and later stop it, while turning-state listeners and
 * getTurningState report the turning state. Each method forwards swigCPtr to NativeBindings and
 * throws whatever exception the native call left pending. Turn objects returned by createTurn are
 * owned by the caller, whereas proxies from getSsiJoystick are not.
 */
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{

using System;
using System.Runtime.InteropServices;

public class ISsiJoystickProxy : ISsiInterfaceProxy {
  HandleRef swigCPtr;

  internal ISsiJoystickProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiJoystickProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandleRef(ISsiJoystickProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiJoystickProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteISsiJoystickProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj)
  {
      bool retVal;
      if (obj == null)
          retVal = false;
      else
      {
          ISsiJoystickProxy p = obj as ISsiJoystickProxy;
          if (p == null)
              retVal = false;
          else
              retVal = this.swigCPtr.Handle.ToInt64() == p.swigCPtr.Handle.ToInt64();
      }
      return retVal;
  }

  public override int GetHashCode()
  {
      return (int)this.swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Listeners are handed over as the handle from ITurningStateChangedListenerProxy.GetHandle, and
  /// removal uses the same conversion.
  /// </summary>
  public virtual void addTurningStateChangedListener(ITurningStateChangedListenerProxy listener) {
    NativeBindings.ISsiJoystickProxy_addTurningStateChangedListener(swigCPtr, ITurningStateChangedListenerProxy.GetHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void removeTurningStateChangedListener(ITurningStateChangedListenerProxy listener) {
    NativeBindings.ISsiJoystickProxy_removeTurningStateChangedListener(swigCPtr, ITurningStateChangedListenerProxy.GetHandle(listener));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual TurningStateProxy getTurningState() {
    TurningStateProxy ret = (TurningStateProxy)NativeBindings.ISsiJoystickProxy_getTurningState(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The vector wrapper is built with ownership set, so the caller's JoystickTurnTypeVector is
  /// responsible for the native list it receives.
  /// </summary>
  public virtual JoystickTurnTypeVector listSupportedTurnTypes() {
    JoystickTurnTypeVector ret = new JoystickTurnTypeVector(NativeBindings.ISsiJoystickProxy_listSupportedTurnTypes(swigCPtr), true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The enum goes to native code as its integer value; isTurnTypeSupported can be used to check a
  /// type before passing it to createTurn.
  /// </summary>
  public virtual bool isTurnTypeSupported(JoystickTurnTypeProxy joystickTurnType) {
    bool ret = NativeBindings.ISsiJoystickProxy_isTurnTypeSupported(swigCPtr, (int)joystickTurnType);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// A zero pointer from native code yields null, and a non-zero one becomes an IJoystickTurnProxy
  /// that owns the native turn. The wrapper is built before the pending-exception check, so when
  /// that check throws, the wrapper is dropped unreachable.
  /// </summary>
  public virtual IJoystickTurnProxy createTurn(JoystickTurnTypeProxy turnType) {
    IntPtr cPtr = NativeBindings.ISsiJoystickProxy_createTurn(swigCPtr, (int)turnType);
    IJoystickTurnProxy ret = (cPtr == IntPtr.Zero) ? null : new IJoystickTurnProxy(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// The turn is passed by its native pointer from IJoystickTurnProxy.GetCPtr; the managed turn
  /// keeps ownership, so it remains the caller's to dispose.
  /// </summary>
  public virtual void startJoystick(IJoystickTurnProxy turn) {
    NativeBindings.ISsiJoystickProxy_startJoystick(swigCPtr, IJoystickTurnProxy.GetCPtr(turn));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public virtual void stopJoystick() {
    NativeBindings.ISsiJoystickProxy_stopJoystick(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The lookup goes through the base-class pointer of iObj, and the resulting proxy is non-owning,
  /// so disposing it leaves the native joystick in place.
  /// </summary>
  public static ISsiJoystickProxy getSsiJoystick(ISsiInterfaceProxy iObj) {
    IntPtr cPtr = NativeBindings.ISsiJoystickProxy_getSsiJoystick(ISsiInterfaceProxy.getCPtr(iObj));
    ISsiJoystickProxy ret = (cPtr == IntPtr.Zero) ? null : new ISsiJoystickProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
