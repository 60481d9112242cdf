/*
 * Exposes the servo-focus turn-to feature's slope distance as a get and set pair over a native
 * object, layered on ITurnToFeatureProxy. The base holds the upcast pointer and this class keeps
 * its own. Disposal runs here first and then in the base.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

public class ITurnToFeatureServoFocusProxy : ITurnToFeatureProxy {
  /// <summary>
  /// The base receives the pointer converted to the base type, while this class keeps the original
  /// pointer for its own native calls.
  /// </summary>
  internal ITurnToFeatureServoFocusProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITurnToFeatureServoFocusProxy_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(ITurnToFeatureServoFocusProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ITurnToFeatureServoFocusProxy() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Clearing swigCMemOwn before base.Dispose runs means the base only zeroes its handle and
        // does not delete the object a second time.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ITurnToFeatureServoFocusProxy_Interface(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(System.Object obj) {
    if (object.ReferenceEquals(this, obj)) 
        return true;
    return obj is ITurnToFeatureServoFocusProxy && ((ITurnToFeatureServoFocusProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
  }

  public override int GetHashCode() {
    return (int) swigCPtr.Handle.ToInt64();
  }

  public virtual double getSlopeDistance() {
    double ret = NativeBindings.ITurnToFeatureServoFocusProxy_getSlopeDistance(swigCPtr);
    // Native errors come back through ExceptionState rather than as a return value, so this check
    // is what turns them into a thrown exception.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public virtual void setSlopeDistance(double slopeDistance) {
    NativeBindings.ITurnToFeatureServoFocusProxy_setSlopeDistance(swigCPtr, slopeDistance);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  private HandleRef swigCPtr;
}
}
