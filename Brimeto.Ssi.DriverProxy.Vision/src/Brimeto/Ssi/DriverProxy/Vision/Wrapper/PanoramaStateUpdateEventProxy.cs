/*
 * Holds a native panorama state event through a HandleRef. The public constructor creates the
 * native event from a PanoramaStateProxy passed as an int, and getState reads it back the same
 * way. Both rethrow any native error the call left pending.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

/// <summary>
/// Event carrying a new panorama state. The wrapper owns and frees its native object when it was created here, or
/// when it was handed over with ownership.
/// </summary>
public class PanoramaStateUpdateEventProxy : IDisposable {
  internal PanoramaStateUpdateEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PanoramaStateUpdateEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PanoramaStateUpdateEventProxy() { Dispose(); }

  public virtual void Dispose() {
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        // The flag is cleared before the delete, so a finalizer run after an explicit Dispose
        // deletes nothing.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_PanoramaStateUpdateEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    // Equality compares native addresses; two wrappers over one native event are equal.
    return (obj is PanoramaStateUpdateEventProxy) && (swigCPtr.Handle == ((PanoramaStateUpdateEventProxy)obj).swigCPtr.Handle);
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The enum crosses to native code as its int value, and getState casts the returned int back.
  /// </summary>
  public PanoramaStateUpdateEventProxy(PanoramaStateProxy state) : this(VisionNative.CSharp_new_PanoramaStateUpdateEventProxy((int)state), true) {
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public PanoramaStateProxy getState() {
    PanoramaStateProxy ret = (PanoramaStateProxy)VisionNative.CSharp_PanoramaStateUpdateEventProxy_getState(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
