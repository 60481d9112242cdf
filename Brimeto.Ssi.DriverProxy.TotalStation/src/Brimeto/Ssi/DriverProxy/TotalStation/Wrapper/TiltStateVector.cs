/*
 * Exposes a native vector of TiltStateProxy values as a read-only .NET sequence. Count and the
 * indexer go straight to the native size and getitem calls, so every read reflects the native
 * contents at that moment and nothing is cached. The nested enumerator walks indices upward from
 * -1, fetching each item through the indexer as it moves. The parameterless constructor creates
 * and owns a native vector, while the internal constructor wraps an existing pointer with the
 * ownership it is given.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class TiltStateVector : IEnumerable<TiltStateProxy>  {
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native vector; the public constructor always sets it true.
  /// </summary>
  protected bool swigCMemOwn;

  internal TiltStateVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetTiltStateVectorHandle(TiltStateVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TiltStateVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TiltStateVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public TiltStateProxy this[int index]  {
    get {
      return getitem(index);
    } 
  }

  public int Count {
    get {
      // Each read makes a fresh native size call, and the unsigned result is cast to int.
      return (int)size();
    } 
  }

  public sealed class TiltStateVectorEnumerator : IEnumerator<TiltStateProxy>, System.IDisposable, IEnumerator {
    private TiltStateVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public TiltStateVectorEnumerator(TiltStateVector collection) {
      collectionRef = collection;
      // A value of -1 marks the position before the first element; Current throws until MoveNext
      // succeeds.
      currentIndex = -1;
      currentObject = null;
    }

    public TiltStateProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException ("Enumeration not started.");
        // MoveNext never moves past the last index, so this error arises only when Count has
        // dropped below currentIndex + 1 since the last successful move.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException ("Enumeration finished.");
        return (TiltStateProxy)currentObject;
      }
    }

    object IEnumerator.Current {
      get {
        return Current;
      }
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      // With Count 3, successive calls move currentIndex to 0, 1 and 2 and return true. The fourth
      // call finds 2 + 1 < 3 false, returns false and leaves the last item in place.
      bool moveOkay = (currentIndex + 1 < size) ? true : false;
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
      // Only rewinds the enumerator; the vector it walks is left undisposed.
      currentIndex = -1;
      currentObject = null;
    }
  }

  public TiltStateVector.TiltStateVectorEnumerator GetEnumerator() {
    return new TiltStateVector.TiltStateVectorEnumerator(this);
  }
  IEnumerator<TiltStateProxy> IEnumerable<TiltStateProxy>.GetEnumerator() {
    return new TiltStateVector.TiltStateVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new TiltStateVector.TiltStateVectorEnumerator(this);
  }

  public uint size() {
    uint ret = NativeBindings.TiltStateVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TiltStateProxy  getitem(int index) {
    TiltStateProxy ret = (TiltStateProxy)NativeBindings.TiltStateVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TiltStateVector() : this(NativeBindings.new_TiltStateVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
