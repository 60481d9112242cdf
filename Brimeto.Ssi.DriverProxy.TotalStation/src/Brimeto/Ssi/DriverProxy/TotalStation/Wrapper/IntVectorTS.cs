/*
 * Presents a native vector of ints as a read-only enumerable. Count and the indexer go to Size and
 * getitem, and each rethrows any exception pending after its native call. The nested enumerator
 * stores each fetched value as it steps. Dispose and the finalizer delete the native vector only
 * when this wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class IntVectorTS : System.Collections.Generic.IEnumerable<int>, System.Collections.IEnumerable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal IntVectorTS(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null wrapper is passed to native calls as a zero handle.
    /// </summary>
    internal static HandleRef GetCPtr(IntVectorTS obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IntVectorTS() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          // Clearing ownership before the delete and zeroing the handle after it keeps a second
          // Dispose from deleting the native vector twice.
          if (swigCMemOwn) {
            swigCMemOwn = false;
            NativeBindings.delete_IntVectorTS(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        System.GC.SuppressFinalize(this);
      }
    }

    public int this[int index]  {
      get {
        return getitem(index);
      }
    }

    public int Count {
      get {
        return (int)Size();
      }
    }

    System.Collections.Generic.IEnumerator<int> System.Collections.Generic.IEnumerable<int>.GetEnumerator() {
      return new IntVectorTSEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new IntVectorTSEnumerator(this);
    }

    public IntVectorTSEnumerator GetEnumerator() {
      return new IntVectorTSEnumerator(this);
    }

    public sealed class IntVectorTSEnumerator : System.Collections.Generic.IEnumerator<int>, System.Collections.IEnumerator {
      private IntVectorTS collectionRef;
      private int currentIndex;
      private object currentObject;

      public IntVectorTSEnumerator(IntVectorTS collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public int Current {
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          if (currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          // currentObject holds the boxed int stored by MoveNext. Unboxing it returns the value
          // fetched on that step, not a fresh native read.
          return (int)currentObject;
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
        // For an empty vector, size is 0 and -1 + 1 < 0 is false, so the first call returns false
        // and Current keeps throwing "not started".
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          // The int from the indexer is boxed into currentObject.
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

  public uint Size() {
    uint ret = NativeBindings.IntVectorTS_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public int getitem(int index) {
    // The value is read before the pending-exception check; if an exception is pending, the value
    // is dropped and the exception is thrown instead.
    int ret = NativeBindings.IntVectorTS_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public IntVectorTS() : this(NativeBindings.new_IntVectorTS(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }
}
}
