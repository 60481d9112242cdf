/*
 * Extends the luminance point wrapper with red, green and blue channels over a native object.
 * Either public constructor creates the native object and owns it: one takes three colour bytes,
 * the other passes through the native pointer of a colour-model wrapper. The internal constructor
 * passes an upcast pointer to the base and keeps the derived pointer for its own native calls,
 * deletion, equality and hashing. Dispose runs down the chain, and each level frees only what is
 * still marked as owned.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class Cartesian3DPointLuminanceRgbProxy : Cartesian3DPointAndLuminanceProxy {
  private HandleRef swigCPtr;

  internal Cartesian3DPointLuminanceRgbProxy(IntPtr cPtr, bool cMemoryOwn) : base(ScannerPInvoke.CSharpCartesian3DPointLuminanceRgbProxySWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(Cartesian3DPointLuminanceRgbProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Cartesian3DPointLuminanceRgbProxy() {
    Dispose();
  }

  public override void Dispose() {
	lock(this) {
      // The ownership flag is inherited up the chain, so clearing it here before the delete means
      // it is already false when base.Dispose runs.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerPInvoke.CSharpDeleteCartesian3DPointLuminanceRgbProxy(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override bool Equals(object obj) {
    return (obj is Cartesian3DPointLuminanceRgbProxy) && (swigCPtr.Handle == ((Cartesian3DPointLuminanceRgbProxy)obj).swigCPtr.Handle);
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  public Cartesian3DPointLuminanceRgbProxy(double x, double y, double z, byte luminance, byte red, byte green, byte blue) : this(ScannerPInvoke.CSharpNewCartesian3DPointLuminanceRgbProxySWIG0(x, y, z, luminance, red, green, blue), true) { 
		if (!ScannerPInvoke.PendingException.HasPendingException) return;
		throw ScannerPInvoke.PendingException.TakePendingException();
  }

  public Cartesian3DPointLuminanceRgbProxy(double x, double y, double z, byte luminance, Brimeto.Ssi.DriverProxy.Common.Wrapper.IRGBColorModelProxy rgbColorModel) : this(ScannerPInvoke.CSharpNewCartesian3DPointLuminanceRgbProxySWIG1(x, y, z, luminance, Brimeto.Ssi.DriverProxy.Common.Wrapper.IRGBColorModelProxy.getCPtr(rgbColorModel)), true) { 
		if (!ScannerPInvoke.PendingException.HasPendingException) return;
		throw ScannerPInvoke.PendingException.TakePendingException();
  }
}

}
