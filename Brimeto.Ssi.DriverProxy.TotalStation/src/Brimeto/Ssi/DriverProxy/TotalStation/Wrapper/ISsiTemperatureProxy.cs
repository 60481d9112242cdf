/*
 * Exposes a native temperature reading to managed code. getSsiTemperature looks the capability up
 * on a generic interface proxy and wraps the result without taking ownership. getTemperature
 * passes the call to native code and returns the value as a double. Any exception either call
 * leaves pending on the native side is rethrown after it returns.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ISsiTemperatureProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy {
  private System.Runtime.InteropServices.HandleRef swigCPtr;

  /// <summary>
  /// The base receives the upcast pointer, and swigCPtr keeps this type's pointer.
  /// </summary>
  internal ISsiTemperatureProxy(global::System.IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.SWIGISsiTemperatureProxyUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static System.Runtime.InteropServices.HandleRef GetHandle(ISsiTemperatureProxy obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISsiTemperatureProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes only an owned native object, then zeroes the handle so later calls, such as the
  /// finalizer's, delete nothing.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ISsiTemperatureProxy(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is ISsiTemperatureProxy) && (((ISsiTemperatureProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
  
public virtual double getTemperature() {
    // The value is returned only if the native call left no exception pending.
    double ret = (double)NativeBindings.ISsiTemperatureProxy_getTemperature(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public static ISsiTemperatureProxy getSsiTemperature(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy iObj) {
    global::System.IntPtr cPtr = NativeBindings.ISsiTemperatureProxy_getSsiTemperature(Brimeto.Ssi.DriverProxy.Common.Wrapper.ISsiInterfaceProxy.getCPtr(iObj));
    // Returns null on a zero pointer. false means disposing never deletes the native object.
    ISsiTemperatureProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ISsiTemperatureProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
