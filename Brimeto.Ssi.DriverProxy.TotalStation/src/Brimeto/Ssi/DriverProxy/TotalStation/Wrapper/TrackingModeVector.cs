/*
 * Presents a native vector of TrackingModeProxy values as an enumerable .NET collection without
 * copying it. Both size and getitem call into NativeBindings and rethrow any pending native
 * exception, and Count and the indexer sit directly on top of them. Every GetEnumerator call
 * creates a fresh TrackingModeVectorEnumerator, which reads Count on each MoveNext and stores the
 * fetched item for Current. Disposal deletes the native vector only for wrappers that own it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class TrackingModeVector : IEnumerable<TrackingModeProxy>  {
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native vector; the public constructor always sets it true.
  /// </summary>
  protected bool swigCMemOwn;

  internal TrackingModeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetTrackingModeVectorHandle(TrackingModeVector obj) {
    // A null vector becomes a zero handle, so native code receives a null pointer instead of the
    // call failing on the .NET side.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TrackingModeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TrackingModeVector(swigCPtr);
        }
        // The handle is zeroed even for non-owning wrappers, so later native calls from this
        // wrapper pass a null pointer.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public TrackingModeProxy this[int index]  {
    get {
      return getitem(index);
    } 
  }

  public int Count {
    get {
      return (int)size();
    } 
  }

  public sealed class TrackingModeVectorEnumerator : IEnumerator<TrackingModeProxy>, System.IDisposable, IEnumerator {
    private TrackingModeVector collectionRef;
    private int currentIndex;
    /// <summary>
    /// Holds the item fetched during MoveNext, so Current returns it without another native call.
    /// </summary>
    private object currentObject;

    public TrackingModeVectorEnumerator(TrackingModeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    public TrackingModeProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException ("Enumeration not started.");
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException ("Enumeration finished.");
        return (TrackingModeProxy)currentObject;
      }
    }

    object IEnumerator.Current {
      get {
        return Current;
      }
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      bool moveOkay = (currentIndex + 1 < size) ? true : false;
      if (moveOkay) {
        currentIndex++;
        // The fetch goes through getitem, so a native error for this element surfaces from
        // MoveNext, not from Current.
        currentObject = collectionRef[currentIndex];
      } 
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }
    /// <summary>
    /// Disposing only rewinds the enumerator; the vector it walks is never disposed or released.
    /// </summary>
    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

  public TrackingModeVector.TrackingModeVectorEnumerator GetEnumerator() {
    return new TrackingModeVector.TrackingModeVectorEnumerator(this);
  }
  IEnumerator<TrackingModeProxy> IEnumerable<TrackingModeProxy>.GetEnumerator() {
    return new TrackingModeVector.TrackingModeVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new TrackingModeVector.TrackingModeVectorEnumerator(this);
  }

  public uint size() {
    uint ret = NativeBindings.TrackingModeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TrackingModeProxy  getitem(int index) {
    TrackingModeProxy ret = (TrackingModeProxy)NativeBindings.TrackingModeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TrackingModeVector() : this(NativeBindings.new_TrackingModeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
