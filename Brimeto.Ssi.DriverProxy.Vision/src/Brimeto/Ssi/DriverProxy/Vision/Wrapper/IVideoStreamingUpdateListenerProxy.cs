/*
 * Lets managed code receive native video streaming callbacks. The public constructor creates the
 * native listener and calls SwigDirectorConnect. That method always allocates a weak handle; only
 * when a subclass overrides videoStreamingUpdate does it record the handle under the native
 * pointer in a shared dictionary and pass the static delegate to native code. Each native call
 * then arrives at SwigDirectorVideoStreamingUpdate, which looks up the managed listener and calls
 * its override. Dispose deletes an owned native listener and removes its dictionary entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
using static Brimeto.Ssi.DriverProxy.Vision.Wrapper.VisionNative;

/// <summary>
/// Managed side of a native listener; subclasses that override videoStreamingUpdate receive each streamed frame
/// through the director callback.
/// </summary>
public class IVideoStreamingUpdateListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// A weak handle, so registration does not keep the listener alive. Once it is collected, Target
  /// is null and callbacks for it are ignored.
  /// </summary>
  private GCHandle swigGCHandle;
  /// <summary>
  /// Held in a static field so the delegate passed to native code is never collected while native code may still
  /// call it.
  /// </summary>
  private static VideoStreamingUpdateDelegate swigDelegate0 = new VideoStreamingUpdateDelegate(SwigDirectorVideoStreamingUpdate);
  private static Type[] swigMethodTypes0 = new Type[] { typeof(VideoStreamingUpdateEventProxy) };
  /// <summary>
  /// Shared by all instances and keyed by native pointer. Every read and write takes its lock.
  /// </summary>
  private static Dictionary<IntPtr, GCHandle> swigHandles = new Dictionary<IntPtr, GCHandle>();

  public delegate void VideoStreamingUpdateDelegate(IntPtr intPtr, IntPtr arg0);

  internal IVideoStreamingUpdateListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IVideoStreamingUpdateListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IVideoStreamingUpdateListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          CSharp_delete_IVideoStreamingUpdateListenerProxy(swigCPtr);
          // The entry is removed only for an owning wrapper. Only the public constructor, which
          // always owns, ever registers one.
          lock (swigHandles) {
            swigHandles.Remove(swigCPtr.Handle);
          }
        }
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(Object obj) {
    // Equality compares native addresses, so two wrappers over the same native object are equal.
    return (obj is IVideoStreamingUpdateListenerProxy) && (((IVideoStreamingUpdateListenerProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64());
  }

  public override int GetHashCode() {
    // The 64-bit address is truncated to int, which keeps the hash consistent with Equals.
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// The base method forwards to the native implementation. Subclasses override it to receive
  /// frames.
  /// </summary>
  public virtual void videoStreamingUpdate(VideoStreamingUpdateEventProxy arg0) {
    IVideoStreamingUpdateListenerProxy_videoStreamingUpdate(swigCPtr, VideoStreamingUpdateEventProxy.getCPtr(arg0));
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
  }

  public IVideoStreamingUpdateListenerProxy() : this(CSharp_new_IVideoStreamingUpdateListenerProxy(), true) {
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
    // Connecting happens after the pending-exception check, so a failed native construction throws
    // before anything is registered.
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    swigGCHandle = GCHandle.Alloc(this, GCHandleType.Weak);
    // Only when the shared SwigDirector check passes for videoStreamingUpdate, with one
    // VideoStreamingUpdateEventProxy parameter, is the instance registered and the delegate
    // connected. Otherwise native calls never reach managed code.
    if (Brimeto.Ssi.DriverProxy.Common.Wrapper.SwigDirector.DerivedClassHasMethod(this, typeof(IVideoStreamingUpdateListenerProxy), "videoStreamingUpdate", swigMethodTypes0)) {
      lock (swigHandles) {
        swigHandles.Add(swigCPtr.Handle, swigGCHandle);
      }
      CSharp_IVideoStreamingUpdateListenerProxy_director_connect(swigCPtr, swigDelegate0);
    }
  }

  private static void SwigDirectorVideoStreamingUpdate(IntPtr cPtr, IntPtr arg0) {
    IVideoStreamingUpdateListenerProxy target;
    lock (swigHandles) {
      // The dictionary indexer throws KeyNotFoundException if the pointer was never registered or
      // has already been removed.
      GCHandle handle = swigHandles[cPtr];
      target = (IVideoStreamingUpdateListenerProxy)handle.Target;
    }
    if (target != null) {
      // The event wrapper is created without ownership, so disposing it never deletes the native
      // event.
      target.videoStreamingUpdate(new VideoStreamingUpdateEventProxy(arg0, false));
    }
  }
}

}
