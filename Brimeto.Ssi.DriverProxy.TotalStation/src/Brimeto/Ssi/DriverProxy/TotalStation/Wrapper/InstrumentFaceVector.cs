/*
 * Presents a native vector of instrument faces as a read-only enumerable of InstrumentFaceProxy
 * values. Count and the indexer go to Size and getitem, and each of those checks for a pending
 * native exception after its call. Enumeration goes through a nested index-based enumerator that
 * reads one element per MoveNext. The native vector is deleted on Dispose or finalization only if
 * this wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class InstrumentFaceVector : System.Collections.Generic.IEnumerable<InstrumentFaceProxy>, System.Collections.IEnumerable {
    private HandleRef swigCPtr;
    /// <summary>
    /// Set by the public constructor, which creates a fresh native vector. It decides whether
    /// Dispose deletes that vector.
    /// </summary>
    protected bool swigCMemOwn;

    internal InstrumentFaceVector(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef GetCPtr(InstrumentFaceVector obj) {
      // A null argument becomes a zero handle for the native side.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~InstrumentFaceVector() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          // Ownership is dropped before the delete and the handle is reset afterwards, which makes
          // repeated Dispose calls do nothing.
          if (swigCMemOwn) {
            swigCMemOwn = false;
            NativeBindings.delete_InstrumentFaceVector(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        System.GC.SuppressFinalize(this);
      }
    }

    public InstrumentFaceProxy this[int index]  {
      get {
        return getitem(index);
      }
    }

    public int Count {
      get {
        return (int)Size();
      }
    }

    System.Collections.Generic.IEnumerator<InstrumentFaceProxy> System.Collections.Generic.IEnumerable<InstrumentFaceProxy>.GetEnumerator() {
      return new InstrumentFaceVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new InstrumentFaceVectorEnumerator(this);
    }

    public InstrumentFaceVectorEnumerator GetEnumerator() {
      return new InstrumentFaceVectorEnumerator(this);
    }

    public sealed class InstrumentFaceVectorEnumerator : System.Collections.Generic.IEnumerator<InstrumentFaceProxy>, System.Collections.IEnumerator {
      private InstrumentFaceVector collectionRef;
      private int currentIndex;
      private object currentObject;

      public InstrumentFaceVectorEnumerator(InstrumentFaceVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public InstrumentFaceProxy Current {
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          // This only throws if the vector has shrunk while being enumerated, because MoveNext
          // never moves the index past the last element.
          if (currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (InstrumentFaceProxy)currentObject;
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
        // Size is fetched again on each call, so a vector that grows during enumeration yields the
        // added elements.
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          currentObject = collectionRef[currentIndex];
        }
        return moveOkay;
      }

      /// <summary>
      /// Going back to -1 means the next MoveNext starts at element 0 again; Dispose performs the
      /// same reset.
      /// </summary>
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
    uint ret = NativeBindings.InstrumentFaceVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public InstrumentFaceProxy getitem(int index) {
    // The native result is cast straight to InstrumentFaceProxy. No pointer is wrapped and no
    // ownership flag applies, unlike the object-proxy vectors.
    InstrumentFaceProxy ret = (InstrumentFaceProxy)NativeBindings.InstrumentFaceVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public InstrumentFaceVector() : this(NativeBindings.new_InstrumentFaceVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }
}
}
