/*
 * Gives managed code indexed, counted and foreach access to a native vector of
 * capture-parameter-type entries. Each member forwards the held handle to a VisionNative function,
 * then checks the pending-exception helper and throws whatever the native layer recorded. Whether
 * disposal frees the native vector depends on the ownership flag supplied when the wrapper is
 * built. The nested enumerator reads elements through the indexer one at a time and caches the
 * current one.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;


namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {




public class CaptureParameterTypeVector :  IEnumerable<CaptureParameterTypeProxy>
 {
  /// <summary>
  /// An owning wrapper (true) deletes the native vector on disposal. A non-owning one (false) only
  /// clears its handle.
  /// </summary>
  internal CaptureParameterTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef GetHandle(CaptureParameterTypeVector obj) {
    // Passing null gives a zero handle, which is how a missing vector reaches native calls.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  ~CaptureParameterTypeVector() { Dispose(); }
  /// <summary>
  /// The lock serialises this with the finalizer. The ownership flag is cleared before the delete
  /// and the handle is zeroed after it, so repeated calls neither free twice nor touch a stale
  /// pointer.
  /// </summary>
  public virtual void Dispose() {
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn) {
          swigCMemOwn = false;
                VisionNative.CSharp_delete_CaptureParameterTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
  public CaptureParameterTypeProxy this[int index]
  {
    get {return getitem(index);}
  }

  public int Count  {
    // Goes to native code on each access. The unsigned size is cast to int.
    get {return (int)Size();}
  }
    public CaptureParameterTypeVectorEnumerator GetEnumerator() {
        return new CaptureParameterTypeVectorEnumerator(this);
    }

    System.Collections.Generic.IEnumerator<CaptureParameterTypeProxy> System.Collections.Generic.IEnumerable<CaptureParameterTypeProxy>.GetEnumerator() {
        return new CaptureParameterTypeVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return new CaptureParameterTypeVectorEnumerator(this);
    }

    /// <summary>
    ///   Enumerates the CaptureParameterTypeVector class.
    /// </summary>
    public sealed class CaptureParameterTypeVectorEnumerator : IEnumerator<CaptureParameterTypeProxy> {
        private CaptureParameterTypeVector collectionRef;
        private int currentIndex;
        /// <summary>
        /// Set only by MoveNext, and reset to null by Reset and Dispose.
        /// </summary>
        private object currentObject;

        public CaptureParameterTypeVectorEnumerator(CaptureParameterTypeVector collection) {
            collectionRef = collection;
            currentIndex = -1;
            currentObject = null;
        }

        // Type-safe iterator Current
        public CaptureParameterTypeProxy Current {
            get {
                // Example with Count 3: after three successful MoveNext calls the index is 2. A
                // fourth MoveNext returns false without moving, so Current still yields item 2. It
                // throws finished only when the native count has fallen to 2 or less.
                if (currentIndex == -1)
                    throw new InvalidOperationException("Enumeration not started.");
                if (currentIndex > collectionRef.Count - 1)
                    throw new InvalidOperationException("Enumeration finished.");
                return (CaptureParameterTypeProxy)currentObject;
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
            // The size is fetched afresh each step rather than captured when enumeration starts.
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
            // Disposing the enumerator only rewinds it. The vector and its native memory are left
            // alone.
            currentIndex = -1;
            currentObject = null;
        }
    }
  public CaptureParameterTypeVector() : this(VisionNative.CSharp_new_CaptureParameterTypeVector(), true) {
      // If this throws, the wrapper already holds and owns the native vector created by the
      // chained constructor.
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public uint Size() {
    uint ret = VisionNative.CSharp_CaptureParameterTypeVector_size(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
  public CaptureParameterTypeProxy getitem(int index) {
    // Errors from the native getter surface through the pending-exception check below, not through
    // this call.
    CaptureParameterTypeProxy ret = (CaptureParameterTypeProxy)VisionNative.CSharp_CaptureParameterTypeVector_getitem(swigCPtr, index);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  private HandleRef swigCPtr;
  /// <summary>
  /// Cleared by Dispose before the native delete, so a second Dispose cannot free again.
  /// </summary>
  protected bool swigCMemOwn;
}

}
