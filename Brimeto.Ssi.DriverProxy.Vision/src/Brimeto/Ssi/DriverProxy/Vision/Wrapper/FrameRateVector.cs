/*
 * Exposes a native vector of frame-rate entries to managed code through a count, an indexer and
 * foreach enumeration. Each operation hands the held handle to a VisionNative function, then
 * throws any exception the native layer has queued. The ownership flag fixed at construction
 * decides whether disposal deletes the native vector. The nested enumerator pulls one element per
 * step through the indexer and remembers it for Current.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;


namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {




public class FrameRateVector :  IEnumerable<FrameRateProxy>
 {
  /// <summary>
  /// With cMemoryOwn false the wrapper borrows the native vector and never deletes it.
  /// </summary>
  internal FrameRateVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef GetHandle(FrameRateVector obj) {
    // Null maps to a zero handle, so native functions get a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  ~FrameRateVector() { Dispose(); }
  /// <summary>
  /// Reached from user code and from the finalizer. The lock, the flag cleared before deletion and
  /// the handle zeroed afterwards together ensure at most one native delete.
  /// </summary>
  public virtual void Dispose() {
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn) {
          swigCMemOwn = false;
                VisionNative.CSharp_delete_FrameRateVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
  public FrameRateProxy this[int index]
  {
    get {return getitem(index);}
  }

  public int Count  {
    // One native size call per read. The uint result is cast to int.
    get {return (int)Size();}
  }
    public FrameRateVectorEnumerator GetEnumerator() {
        return new FrameRateVectorEnumerator(this);
    }

    System.Collections.Generic.IEnumerator<FrameRateProxy> System.Collections.Generic.IEnumerable<FrameRateProxy>.GetEnumerator() {
        return new FrameRateVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return new FrameRateVectorEnumerator(this);
    }

    /// <summary>
    ///   Enumerates the FrameRateVector class.
    /// </summary>
    public sealed class FrameRateVectorEnumerator : IEnumerator<FrameRateProxy> {
        private FrameRateVector collectionRef;
        private int currentIndex;
        /// <summary>
        /// Filled by MoveNext from the indexer, so reading Current makes no native call.
        /// </summary>
        private object currentObject;

        public FrameRateVectorEnumerator(FrameRateVector collection) {
            collectionRef = collection;
            currentIndex = -1;
            currentObject = null;
        }

        // Type-safe iterator Current
        public FrameRateProxy Current {
            get {
                // Example with Count 1: the first MoveNext moves to index 0 and returns true. The
                // second returns false and leaves the index at 0, so Current keeps returning item
                // 0. The finished exception fires only if the native count drops to 0.
                if (currentIndex == -1)
                    throw new InvalidOperationException("Enumeration not started.");
                if (currentIndex > collectionRef.Count - 1)
                    throw new InvalidOperationException("Enumeration finished.");
                return (FrameRateProxy)currentObject;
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
            // Reading Count here instead of once at construction lets a resized native vector
            // change how many steps enumeration takes.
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
  public FrameRateVector() : this(VisionNative.CSharp_new_FrameRateVector(), true) {
      // The chained constructor has stored and taken ownership of the new native vector before
      // this check can throw.
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public uint Size() {
    uint ret = VisionNative.CSharp_FrameRateVector_size(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
  public FrameRateProxy getitem(int index) {
    // An out-of-range index or other native failure is reported through the pending-exception
    // check that follows.
    FrameRateProxy ret = (FrameRateProxy)VisionNative.CSharp_FrameRateVector_getitem(swigCPtr, index);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Wrapped in HandleRef so the wrapper stays alive for the duration of each native call using it.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
