/*
 * Exposes a native vector of display element types, reached through a handle, as an indexed,
 * countable and enumerable .NET sequence. Count and the indexer forward to size and getitem, which
 * call NativeBindings and rethrow any pending native exception. The nested enumerator re-reads
 * Count on each step and caches one element at a time. Ownership decides whether Dispose, or the
 * finalizer that calls it, deletes the native vector.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System.Collections;
using System.Collections.Generic;

public class DisplayElementTypeVector : IEnumerable<DisplayElementTypeProxy>, IEnumerable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal DisplayElementTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(DisplayElementTypeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~DisplayElementTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // Holding the lock while checking and clearing the handle keeps two concurrent Dispose calls
    // from both reaching the delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_DisplayElementTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Suppressing finalization here stops the finalizer from calling Dispose again once the
      // object has been disposed.
      GC.SuppressFinalize(this);
    }
  }

  public uint size() {
    uint ret = NativeBindings.DisplayElementTypeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public DisplayElementTypeProxy getitem(int index) {
    int ret = NativeBindings.DisplayElementTypeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (DisplayElementTypeProxy)ret;
  }

  public DisplayElementTypeVector() : this(NativeBindings.new_DisplayElementTypeVector_class_(), true) {
    // The handle is already stored by the chained constructor, so a failed native construction
    // throws before the new object reaches the caller.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public DisplayElementTypeProxy this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      // Converts the uint from size to the int used for the enumerator's index arithmetic.
      return (int)size();
    }
  }

  IEnumerator<DisplayElementTypeProxy> IEnumerable<DisplayElementTypeProxy>.GetEnumerator() {
    return new DisplayElementTypeVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new DisplayElementTypeVectorEnumerator(this);
  }

  public DisplayElementTypeVectorEnumerator GetEnumerator() {
    return new DisplayElementTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class DisplayElementTypeVectorEnumerator : IEnumerator<DisplayElementTypeProxy>, System.Collections.IEnumerator {
    private DisplayElementTypeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public DisplayElementTypeVectorEnumerator(DisplayElementTypeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public DisplayElementTypeProxy Current {
      get {
        // Before the first MoveNext, and after Reset or Dispose, the index is -1, so Current
        // throws in all three cases.
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        // A false MoveNext leaves the index on the last element, so this throws only if the vector
        // has shrunk below index+1 since that element was read.
        if (currentIndex > collectionRef.Count - 1)
          throw new System.InvalidOperationException("Enumeration finished.");

        return (DisplayElementTypeProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      // Count is read again on every step, so elements added during enumeration are visited and
      // removed ones end it early.
      bool moveOkay = (currentIndex+1 < size) && (size != 0);
      if (moveOkay) {
        currentIndex++;
        // Fetching here rather than in Current means each element crosses to native code once,
        // however often Current is read.
        currentObject = collectionRef[currentIndex];
      }
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    /// <summary>
    /// Only resets the cursor; the vector itself stays alive and undisposed.
    /// </summary>
    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

}
}
