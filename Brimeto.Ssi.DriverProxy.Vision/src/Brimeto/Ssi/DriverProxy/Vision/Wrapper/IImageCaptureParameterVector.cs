/*
 * Exposes a native vector of image capture parameters as a read-only enumerable. Count and the
 * indexer query native code on every access, and each element comes back as a fresh wrapper that
 * does not own its native object. The nested enumerator walks indices from zero to Count - 1,
 * reading Count again on each step instead of caching it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
using static Brimeto.Ssi.DriverProxy.Vision.Wrapper.VisionNative;

/// <summary>
/// Holds one native vector pointer, owned when made by the public constructor or when passed
/// cMemoryOwn true.
/// </summary>
public class IImageCaptureParameterVector : IEnumerable<IImageCaptureParameterProxy> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IImageCaptureParameterVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(IImageCaptureParameterVector obj) {
    switch (obj != null ? 0 : 1) {
      case 0: return obj.swigCPtr;
      default: return new HandleRef(null, IntPtr.Zero);
    }
  }
  
  ~IImageCaptureParameterVector() {
    Dispose();
  }
  
  /// <summary>
  /// Deletes the native vector only when owned; clearing the flag first keeps a second Dispose or
  /// the finalizer from deleting it again.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      while (swigCPtr.Handle != IntPtr.Zero) {
        switch (swigCMemOwn ? 0 : 1) {
          case 0:
            swigCMemOwn = false;
            CSharp_delete_IImageCaptureParameterVector(swigCPtr);
            break;
        }
        break;
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  IEnumerator<IImageCaptureParameterProxy> IEnumerable<IImageCaptureParameterProxy>.GetEnumerator() {
    return new IImageCaptureParameterVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new IImageCaptureParameterVectorEnumerator(this);
  }

  public IImageCaptureParameterVectorEnumerator GetEnumerator() {
    return new IImageCaptureParameterVectorEnumerator(this);
  }

  public sealed class IImageCaptureParameterVectorEnumerator : System.Collections.Generic.IEnumerator<IImageCaptureParameterProxy>, System.IDisposable, System.Collections.IEnumerator {
    private IImageCaptureParameterVector collectionRef;
    private int currentIndex;
    /// <summary>
    /// Caches the element fetched by the last successful MoveNext so Current does not call native
    /// code again.
    /// </summary>
    private object currentObject;

    public IImageCaptureParameterVectorEnumerator(IImageCaptureParameterVector collection) {
      this.collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    public IImageCaptureParameterProxy Current {
      get {
        // -1 means before the first MoveNext, after Reset, or after Dispose.
        if (currentIndex == -1) {
          throw new System.InvalidOperationException("Enumeration not started.");
        }
        // Count is read again here, so if the native vector has shrunk below the current index,
        // Current reports the enumeration as finished.
        if (currentIndex > (this.collectionRef.Count - 1)) {
          throw new System.InvalidOperationException("Enumeration finished.");
        }
        return (IImageCaptureParameterProxy)currentObject;
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }
    
    public bool MoveNext() {
      // Trace for a vector of 2: index -1 becomes 0 (true), then 1 (true), then candidate 2 is not
      // below 2, so it returns false and the index stays at 1. An empty vector returns false on
      // the first call.
      var count = this.collectionRef.Count;
      var candidate = currentIndex + 1;
      var hasNext = candidate < count;
      switch (hasNext ? 0 : 1) {
        case 0:
          currentIndex += 1;
          currentObject = this.collectionRef[currentIndex];
          break;
      }
      return hasNext;
    }
    
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }
    
    /// <summary>
    /// Only resets the cursor; the vector itself is not disposed and stays usable.
    /// </summary>
    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  public IImageCaptureParameterProxy this[int index] {
    get {
      return getitem(index);
    }
  }
  
  public uint size() {
    uint returnValue = CSharp_IImageCaptureParameterVector_size(swigCPtr);
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
    return returnValue;
  }
  
  public IImageCaptureParameterProxy getitem(int index) {
    var cPtr = CSharp_IImageCaptureParameterVector_getitem(swigCPtr, index);
    // A null native pointer yields null; otherwise every call makes a new non-owning wrapper, so
    // two reads of the same index give distinct objects that still compare equal by address.
    var ret = (cPtr == IntPtr.Zero) ? null : new IImageCaptureParameterProxy(cPtr, false);
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
    return ret;
  }
  
  public IImageCaptureParameterVector() : this(CSharp_new_IImageCaptureParameterVector(), true) {
    if (PendingExceptionHelper.HasPendingException) {
      throw PendingExceptionHelper.TakePendingException();
    }
  }
}

}
