/*
 * Wraps a native point-with-luminance object so managed code can create, compare and release it.
 * The public constructor has the native side build the object and takes ownership of it. The
 * internal constructor adopts an existing pointer and gives the base class an upcast view of it.
 * Equality and hashing use the native address, and Dispose frees the native object once before
 * chaining to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class Cartesian3DPointAndLuminanceProxy : Brimeto.Ssi.DriverProxy.Common.Wrapper.Cartesian3DPointProxy {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer from the native helper, while this class keeps the derived
  /// pointer for its own delete call and comparisons.
  /// </summary>
  internal Cartesian3DPointAndLuminanceProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpCartesian3DPointAndLuminanceProxySWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(Cartesian3DPointAndLuminanceProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Cartesian3DPointAndLuminanceProxy() {
    Dispose();
  }

  public override void Dispose() {
	lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerPInvoke.CSharpDeleteCartesian3DPointAndLuminanceProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is Cartesian3DPointAndLuminanceProxy) && (swigCPtr.Handle == ((Cartesian3DPointAndLuminanceProxy)obj).swigCPtr.Handle);
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Ownership is true, so Dispose or the finalizer deletes the native point; a pending native
  /// error is rethrown only after the wrapper is built.
  /// </summary>
  public Cartesian3DPointAndLuminanceProxy(double x, double y, double z, byte luminance) : this(ScannerPInvoke.CSharpNewCartesian3DPointAndLuminanceProxy(x, y, z, luminance), true) { 
		if (!ScannerPInvoke.PendingException.HasPendingException) return;
		throw ScannerPInvoke.PendingException.TakePendingException();
  }
}

}
