/*
 * Exposes a native vector of TurnToFeatureTypeProxy values as a read-only enumerable: Count and
 * the indexer each call into native code, and the nested enumerator walks indices from 0 to Count
 * minus 1. Ownership and disposal of the native vector follow the same flag-and-handle pattern as
 * the other wrappers.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class TurnToFeatureTypeVector : IEnumerable<TurnToFeatureTypeProxy> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TurnToFeatureTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(TurnToFeatureTypeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TurnToFeatureTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        NativeBindings.delete_TurnToFeatureTypeVector(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public TurnToFeatureTypeProxy this[int index]  {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  IEnumerator<TurnToFeatureTypeProxy> IEnumerable<TurnToFeatureTypeProxy>.GetEnumerator() {
    return new TurnToFeatureTypeVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new TurnToFeatureTypeVectorEnumerator(this);
  }

  /// <summary>
  /// foreach binds to this public, concretely typed method, while the two explicit interface
  /// versions serve generic and non-generic interface callers with the same enumerator.
  /// </summary>
  public TurnToFeatureTypeVectorEnumerator GetEnumerator() {
    return new TurnToFeatureTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class TurnToFeatureTypeVectorEnumerator : IEnumerator<TurnToFeatureTypeProxy> {
    TurnToFeatureTypeVector collectionRef;
    int currentIndex;
    object currentObject;

    public TurnToFeatureTypeVectorEnumerator(TurnToFeatureTypeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public TurnToFeatureTypeProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (TurnToFeatureTypeProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Re-reads Count on every step and fetches the item at once. With two items the calls return
    /// true, true, then false, leaving currentIndex at 1 so Current still returns the last item.
    /// </summary>
    public bool MoveNext() {
      int size = collectionRef.Count;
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

  public uint size() {
    uint ret = NativeBindings.TurnToFeatureTypeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TurnToFeatureTypeProxy getitem(int index) {
    // The native result is cast to TurnToFeatureTypeProxy. Any range check on index happens in
    // native code and comes back as a pending exception.
    TurnToFeatureTypeProxy ret = (TurnToFeatureTypeProxy)NativeBindings.TurnToFeatureTypeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TurnToFeatureTypeVector() : this(NativeBindings.new_TurnToFeatureTypeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
