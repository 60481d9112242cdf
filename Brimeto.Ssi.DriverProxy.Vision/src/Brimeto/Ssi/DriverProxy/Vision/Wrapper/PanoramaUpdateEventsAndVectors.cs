/*
 * Wraps native panorama event objects and native vectors in managed classes that each hold a
 * native pointer and an ownership flag. Every call is forwarded to a VisionNative function, and
 * afterwards any exception the native side recorded during that call is taken and thrown in
 * managed code. Objects made through the public constructors own their native counterpart and
 * delete it on Dispose or finalization. Objects built with cMemoryOwn false, such as those
 * returned by getEstimate and getCapture, only drop their handle. The two vector classes build a
 * Count, an indexer and an enumerator on top of size and getitem, so each enumeration step makes a
 * native size call and a native item call.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class PanoramaStatusUpdateEventProxy : IDisposable {
  /// <summary>
  /// Native pointer paired with this wrapper in a HandleRef, so the wrapper stays reachable while
  /// the handle is in a native call; it is set to zero once disposed.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose must delete the native object; it is cleared before the delete so a second
  /// Dispose cannot delete the same object again.
  /// </summary>
  protected bool swigCMemOwn;

  public PanoramaStatusUpdateEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero-pointer HandleRef, so native functions receive a null pointer
  /// instead of the call failing in managed code.
  /// </summary>
  public static HandleRef getCPtr(PanoramaStatusUpdateEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer runs the same cleanup as Dispose, so an owned native object is still deleted if
  /// the caller never disposes.
  /// </summary>
  ~PanoramaStatusUpdateEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    // Serializes Dispose calls on one instance; after the first call the handle is zero, so later
    // calls only suppress finalization again.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_PanoramaStatusUpdateEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is PanoramaStatusUpdateEventProxy) {
      HandleRef compareTo = ((PanoramaStatusUpdateEventProxy) obj).swigCPtr;
      // Equality compares native pointers only: two wrappers around one native object are equal
      // even if only one of them owns it, and any two disposed wrappers compare equal because both
      // hold zero.
      equal = (swigCPtr.Handle.ToInt64() == compareTo.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    // Keeps only the low 32 bits of the pointer, e.g. 0x100000010 hashes to 16, which still gives
    // equal hashes for wrappers that Equals treats as equal.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public PanoramaStatusUpdateEventProxy(IPanoramaEstimateProxy estimate) : this(VisionNative.CSharp_new_PanoramaStatusUpdateEventProxy(IPanoramaEstimateProxy.getCPtr(estimate)), true) {
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public IPanoramaEstimateProxy getEstimate() {
    // The returned wrapper does not own its native estimate, so disposing it only clears its
    // handle and leaves the native object in place.
    IPanoramaEstimateProxy ret = new IPanoramaEstimateProxy(VisionNative.CSharp_PanoramaStatusUpdateEventProxy_getEstimate(swigCPtr), false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class PanoramaUpdateEventProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public PanoramaUpdateEventProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(PanoramaUpdateEventProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PanoramaUpdateEventProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_PanoramaUpdateEventProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is PanoramaUpdateEventProxy) {
      HandleRef compareTo = ((PanoramaUpdateEventProxy) obj).swigCPtr;
      equal = (swigCPtr.Handle.ToInt64() == compareTo.Handle.ToInt64());
    }
    return equal;
  }

  public override int GetHashCode() {
    return (int)swigCPtr.Handle.ToInt64();
  }

  /// <summary>
  /// Creates an owned native event from the capture pointer and the index as given; a null capture
  /// is passed to the native side as a zero pointer.
  /// </summary>
  public PanoramaUpdateEventProxy(ICaptureProxy capture, int index) : this(VisionNative.CSharp_new_PanoramaUpdateEventProxy(ICaptureProxy.getCPtr(capture), index), true) {
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public int getImageIndex() {
    // Reads the index held by the native event, the one passed to the constructor when this
    // wrapper created it.
    int ret = VisionNative.CSharp_PanoramaUpdateEventProxy_getImageIndex(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public ICaptureProxy getCapture() {
    // Like getEstimate, this wraps the native capture without ownership; disposing the result
    // never deletes it.
    ICaptureProxy ret = new ICaptureProxy(VisionNative.CSharp_PanoramaUpdateEventProxy_getCapture(swigCPtr), false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

}

}
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Read-only view of a native vector of resolutions; it offers no way to add elements, only to
/// count and read them.
/// </summary>
public class ResolutionVector : IEnumerable<ResolutionProxy> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ResolutionVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Same null handling as getCPtr above, but visible only inside the assembly.
  /// </summary>
  internal static HandleRef GetCPtr(ResolutionVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ResolutionVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_ResolutionVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Each index read is a native getitem call; bounds are not checked here, so an out-of-range
  /// index is left to the native side and its pending-exception report.
  /// </summary>
  public ResolutionProxy this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      // Converts the native unsigned size to int for the IEnumerable-style Count.
      return (int)size();
    }
  }

  IEnumerator<ResolutionProxy> IEnumerable<ResolutionProxy>.GetEnumerator() {
    return new ResolutionVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new ResolutionVectorEnumerator(this);
  }

  public ResolutionVectorEnumerator GetEnumerator() {
    return new ResolutionVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class ResolutionVectorEnumerator : IEnumerator<ResolutionProxy>, IDisposable
  {

    public ResolutionVectorEnumerator(ResolutionVector collection) {
      this.collection = collection;
      // Index -1 marks the position before the first element, which is where Current refuses to
      // read.
      currentIndex = -1;
      currentObject = null;
    }

    public ResolutionProxy Current {
      get {
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        // Count is read again here, so this throws only if the vector has shrunk below the
        // position MoveNext reached.
        if (currentIndex > collection.Count - 1)
          throw new System.InvalidOperationException("Enumeration finished.");
        return (ResolutionProxy)currentObject;
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    public bool MoveNext() {
    // Count is fetched on every step. For a size of 3, the index goes from -1 to 0, 1 and 2, and
    // the fourth call returns false with the index left at 2.
    int size = collection.Count;
    bool moveOkay = (currentIndex+1 < size);
    if (moveOkay) {
      currentIndex++;
      // The element is copied into currentObject, so later reads of Current do not call the native
      // side again.
      currentObject = collection[currentIndex];
    }
    return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    /// <summary>
    /// Only resets the position; the vector itself is neither disposed nor changed.
    /// </summary>
    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
    private ResolutionVector collection;
    private int currentIndex;
    private object currentObject;
  }

  public uint size() {
    uint ret = VisionNative.CSharp_ResolutionVector_size(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public ResolutionProxy getitem(int index) {
    // The native side returns an int, which is turned into a ResolutionProxy by an explicit cast.
    int ret = VisionNative.CSharp_ResolutionVector_getitem(swigCPtr, index);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return (ResolutionProxy)ret;
  }

  /// <summary>
  /// Creates a new native vector that this wrapper owns and deletes on Dispose.
  /// </summary>
  public ResolutionVector() : this(VisionNative.CSharp_new_ResolutionVector(), true) {
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// String counterpart of ResolutionVector, with the same ownership, indexer and enumerator
/// behaviour.
/// </summary>
public class StringVectorVision : IEnumerable<string> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal StringVectorVision(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(StringVectorVision obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~StringVectorVision() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_StringVectorVision(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public string this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  IEnumerator<string> IEnumerable<string>.GetEnumerator() {
    return new StringVectorVisionEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new StringVectorVisionEnumerator(this);
  }

  public StringVectorVisionEnumerator GetEnumerator() {
    return new StringVectorVisionEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class StringVectorVisionEnumerator : IEnumerator<string>, IDisposable
  {

    public StringVectorVisionEnumerator(StringVectorVision collection) {
      this.collection = collection;
      currentIndex = -1;
      currentObject = null;
    }

    /// <summary>
    /// Same position rules as the resolution enumerator: it throws before the first MoveNext and
    /// after the vector shrinks past the current index.
    /// </summary>
    public string Current {
      get {
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        if (currentIndex > collection.Count - 1)
          throw new System.InvalidOperationException("Enumeration finished.");
        return (string)currentObject;
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    public bool MoveNext() {
    int size = collection.Count;
    // A vector of size 0 makes the first MoveNext return false, leaving the index at -1.
    bool moveOkay = (currentIndex+1 < size);
    if (moveOkay) {
      currentIndex++;
      currentObject = collection[currentIndex];
    }
    return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
    private StringVectorVision collection;
    private int currentIndex;
    private object currentObject;
  }

  public uint size() {
    uint ret = VisionNative.CSharp_StringVectorVision_size(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  public string getitem(int index) {
    // The native string is returned as a managed string; pending native errors are checked before
    // it is handed back.
    string ret = VisionNative.CSharp_StringVectorVision_getitem(swigCPtr, index);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Creates a new native string vector owned by this wrapper.
  /// </summary>
  public StringVectorVision() : this(VisionNative.CSharp_new_StringVectorVision(), true) {
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

}

}
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Declares no members, so it holds no native handle and has nothing to dispose.
/// </summary>
public class BrimetoBrasatecVision {
}

}
