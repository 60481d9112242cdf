/*
 * Wraps a native sequence of observation proxies as a read-only .NET enumerable, reached through
 * the handle in swigCPtr. Count and the indexer forward to Size and getitem. Both call
 * NativeBindings and then rethrow any exception the native call left pending. The nested
 * enumerator walks indices 0 to Count-1 through the indexer, so each step costs one native lookup.
 * Dispose frees the native vector only when this wrapper owns it, and the finalizer takes the same
 * path.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class IObservationVector : System.Collections.Generic.IEnumerable<ITSObservationProxy>, System.Collections.IEnumerable {
    private HandleRef swigCPtr;
    /// <summary>
    /// When true, Dispose deletes the native vector. The public constructor sets it; wrappers built
    /// over an existing pointer can pass false.
    /// </summary>
    protected bool swigCMemOwn;

    internal IObservationVector(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef GetCPtr(IObservationVector obj) {
      // A null wrapper maps to a zero handle, so the native side receives a null pointer rather
      // than the call failing in managed code.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~IObservationVector() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            // The flag is cleared before the delete and the handle is zeroed after it, so a second
            // Dispose, from a caller or from the finalizer, skips both steps.
            swigCMemOwn = false;
            NativeBindings.delete_IObservationVector(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        System.GC.SuppressFinalize(this);
      }
    }

    public ITSObservationProxy this[int index]  {
      get {
        return getitem(index);
      }
    }

    public int Count {
      get {
        // Each read asks the native side; nothing is cached, so the value follows the current
        // native vector.
        return (int)Size();
      }
    }

    System.Collections.Generic.IEnumerator<ITSObservationProxy> System.Collections.Generic.IEnumerable<ITSObservationProxy>.GetEnumerator() {
      return new IObservationVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new IObservationVectorEnumerator(this);
    }

    public IObservationVectorEnumerator GetEnumerator() {
      return new IObservationVectorEnumerator(this);
    }

    public sealed class IObservationVectorEnumerator : System.Collections.Generic.IEnumerator<ITSObservationProxy>, System.Collections.IEnumerator {
      private IObservationVector collectionRef;
      private int currentIndex;
      private object currentObject;

      public IObservationVectorEnumerator(IObservationVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public ITSObservationProxy Current {
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          if (currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (ITSObservationProxy)currentObject;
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
        // Count is re-read on every step. For three elements the index goes -1, 0, 1, 2; the
        // fourth call sees 3 < 3 as false and leaves the index at 2.
        bool moveOkay = (currentIndex+1 < size);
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

  public uint Size() {
    uint ret = NativeBindings.IObservationVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public ITSObservationProxy getitem(int index) {
    IntPtr cPtr = NativeBindings.IObservationVector_getitem__SWIG_0(swigCPtr, index);
    // A zero pointer becomes null. Otherwise the proxy is built with ownership false, so disposing
    // it never deletes the native element.
    ITSObservationProxy ret = (cPtr == IntPtr.Zero) ? null : new ITSObservationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public IObservationVector() : this(NativeBindings.new_IObservationVector__SWIG_0(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}
}
