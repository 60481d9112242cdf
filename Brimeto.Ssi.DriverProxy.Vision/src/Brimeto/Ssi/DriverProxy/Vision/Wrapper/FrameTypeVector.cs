/*
 * Presents a native vector of frame-type entries as a managed enumerable with a count and an
 * indexer. Each member passes the handle to VisionNative, then turns any pending native exception
 * into a thrown one. A flag set at construction says whether this wrapper deletes the native
 * vector on Dispose or finalization. The nested enumerator walks indices from -1 upward, fetching
 * each element through the indexer.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {




public class FrameTypeVector :  IEnumerable<FrameTypeProxy>
 {
  /// <summary>
  /// The flag is recorded first. When it is false, disposal releases only the handle and leaves the
  /// native vector alive.
  /// </summary>
  internal FrameTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef GetHandle(FrameTypeVector obj) {
    // Returns a zero handle for null, so native callers see a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  ~FrameTypeVector() { Dispose(); }
  /// <summary>
  /// Safe to reach twice. The first pass clears ownership before deleting and zeroes the handle, so
  /// the second finds a zero handle and skips all native work.
  /// </summary>
  public virtual void Dispose() {
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn) {
          swigCMemOwn = false;
                VisionNative.CSharp_delete_FrameTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
  public FrameTypeProxy this[int index]
  {
    get {return getitem(index);}
  }

  public int Count  {
    // Each access is a native size call whose unsigned result is narrowed to int.
    get {return (int)Size();}
  }
    public FrameTypeVectorEnumerator GetEnumerator() {
        return new FrameTypeVectorEnumerator(this);
    }

    System.Collections.Generic.IEnumerator<FrameTypeProxy> System.Collections.Generic.IEnumerable<FrameTypeProxy>.GetEnumerator() {
        return new FrameTypeVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return new FrameTypeVectorEnumerator(this);
    }

    /// <summary>
    ///   Enumerates the FrameTypeVector class.
    /// </summary>
    public sealed class FrameTypeVectorEnumerator : IEnumerator<FrameTypeProxy> {
        /// <summary>
        /// Not owned by the enumerator: its Dispose never disposes this vector.
        /// </summary>
        private FrameTypeVector collectionRef;
        private int currentIndex;
        private object currentObject;

        public FrameTypeVectorEnumerator(FrameTypeVector collection) {
            collectionRef = collection;
            currentIndex = -1;
            currentObject = null;
        }

        // Type-safe iterator Current
        public FrameTypeProxy Current {
            get {
                // Before the first MoveNext the index is -1 and this throws. After MoveNext
                // returns false the index stays on the last element, so Current repeats it. The
                // finished case is reached only when the native count has shrunk to the index or
                // below.
                if (currentIndex == -1)
                    throw new InvalidOperationException("Enumeration not started.");
                if (currentIndex > collectionRef.Count - 1)
                    throw new InvalidOperationException("Enumeration finished.");
                return (FrameTypeProxy)currentObject;
            }
        }

        // Type-safe IEnumerator.Current
        object IEnumerator.Current {
            get {
                return Current;
            }
        }

        // Type-safe MoveNext
        public bool MoveNext() {
            // Size is reread on each call, so every step costs one size call and, if it advances,
            // one item call.
            int size = collectionRef.Count;
            bool moveOkay = (currentIndex + 1 < size);
            if (moveOkay) {
                currentIndex++;
                currentObject = collectionRef[currentIndex];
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
    }
  public FrameTypeVector() : this(VisionNative.CSharp_new_FrameTypeVector(), true) {
      // If this throws, the wrapper built by the chained constructor already owns the new native
      // vector.
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public uint Size() {
    uint ret = VisionNative.CSharp_FrameTypeVector_size(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
  public FrameTypeProxy getitem(int index) {
    // The native result is cast to the proxy type before the pending-exception check runs.
    FrameTypeProxy ret = (FrameTypeProxy)VisionNative.CSharp_FrameTypeVector_getitem(swigCPtr, index);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  private HandleRef swigCPtr;
  /// <summary>
  /// Set from the constructor flag and cleared by Dispose before the native delete.
  /// </summary>
  protected bool swigCMemOwn;
}

}
