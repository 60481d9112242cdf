/*
 * Wraps a native frame decoder behind a handle, forwarding each call to VisionNative and
 * rethrowing any exception the native side left pending. The wrapper deletes the native decoder on
 * Dispose or finalization only when it was constructed as its owner. DecodeFrame bridges managed
 * byte arrays to native memory by pinning them for the length of one call.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
using static Brimeto.Ssi.DriverProxy.Vision.Wrapper.VisionNative;

public class IFrameDecoderProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public IFrameDecoderProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(IFrameDecoderProxy obj) {
    switch (obj != null ? 0 : 1) {
      case 0: return obj.swigCPtr;
      default: return new HandleRef(null, IntPtr.Zero);
    }
  }
  
  ~IFrameDecoderProxy() {
    Dispose();
  }
  
  /// <summary>
  /// Ownership flag is cleared before the native delete and the pointer is zeroed afterwards, so
  /// repeated Dispose calls, or the finalizer after an explicit Dispose, skip the delete.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      while (swigCPtr.Handle != IntPtr.Zero) {
        switch (swigCMemOwn ? 0 : 1) {
          case 0:
            swigCMemOwn = false;
            CSharp_delete_IFrameDecoderProxy(this.swigCPtr);
            break;
        }
        break;
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(Object obj) {
    // Two wrappers are equal when they hold the same native address, even if they are different
    // managed objects; GetHashCode truncates that address to 32 bits, so equal wrappers share a
    // hash.
    switch (((obj is IFrameDecoderProxy) && (((IFrameDecoderProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64())) ? 0 : 1) {
      default: return true;
      case 1: return false;
    }
  }
  
  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }
  
  public virtual FrameDecoderTypeProxy Type() {
    // The native value is cast to the enum without validation, so a value outside its named
    // members still converts.
    int returnValue = CSharp_IFrameDecoderProxy_Type(this.swigCPtr);
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
    return (FrameDecoderTypeProxy)returnValue;
  }
  
  public virtual void InitDecoder(int width, int height) {
    CSharp_IFrameDecoderProxy_InitDecoder(swigCPtr, width, height);
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
  }
  
  public virtual void CloseDecoder() {
    CSharp_IFrameDecoderProxy_CloseDecoder(swigCPtr);
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
  }

  /// <summary>
  /// Decodes one encoded frame into the output buffer; both arrays stay pinned for the native call. Returns the
  /// number of bytes written.
  /// </summary>
  public virtual uint DecodeFrame(byte[] frame, byte[] output) {
    // Pinning stops the garbage collector from moving the arrays while native code holds their
    // addresses; the finally block frees both pins whether the call returns or throws.
    GCHandle frameHandle = GCHandle.Alloc(frame, GCHandleType.Pinned);
    GCHandle outputHandle = GCHandle.Alloc(output, GCHandleType.Pinned);
    try {
      // Each array is passed as its address plus its length in bytes; for example, a 4096-byte
      // frame and a 1048576-byte output buffer pass lengths 4096 and 1048576.
      uint ret = CSharp_IFrameDecoderProxy_DecodeFrame(swigCPtr, new ArrayHandle(frameHandle.AddrOfPinnedObject(), (uint)frame.Length), new ArrayHandle(outputHandle.AddrOfPinnedObject(), (uint)output.Length));
      if (PendingExceptionHelper.HasPendingException) {
        throw PendingExceptionHelper.TakePendingException();
      }
      return ret;
    } finally {
      frameHandle.Free();
      outputHandle.Free();
    }
  }
}

}
