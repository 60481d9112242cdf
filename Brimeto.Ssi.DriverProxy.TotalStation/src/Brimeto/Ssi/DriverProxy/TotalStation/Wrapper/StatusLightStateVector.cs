/*
 * Exposes a native vector of status light states to managed code as a read-only enumerable
 * sequence. Count and the indexer forward to NativeSize and getitem, which call NativeBindings and
 * rethrow any pending native exception. Ownership follows the configuration vector: Dispose
 * deletes the native vector only when swigCMemOwn is set, then zeroes the handle.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class StatusLightStateVector :  IEnumerable<StatusLightStateProxy>, IEnumerable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only for wrappers that must delete the native vector, such as those made by the public
  /// constructor.
  /// </summary>
  protected bool swigCMemOwn;

  internal StatusLightStateVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(StatusLightStateVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~StatusLightStateVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_StatusLightStateVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Read-only, with no setter. Bounds checking is left to the native side.
  /// </summary>
  public StatusLightStateProxy this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      return (int)NativeSize();
    }
  }

  IEnumerator<StatusLightStateProxy> IEnumerable<StatusLightStateProxy>.GetEnumerator() {
    return new StatusLightStateVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new StatusLightStateVectorEnumerator(this);
  }

  public StatusLightStateVectorEnumerator GetEnumerator() {
    return new StatusLightStateVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class StatusLightStateVectorEnumerator : System.Collections.Generic.IEnumerator<StatusLightStateProxy>, IDisposable, System.Collections.IEnumerator 
  {
    private StatusLightStateVector collectionRef;
    private int currentIndex;
    /// <summary>
    /// Holds the element read by the last successful MoveNext. A failed MoveNext leaves it
    /// unchanged.
    /// </summary>
    private object currentObject;

    /// <summary>
    /// Unlike the configuration enumerator, this one takes no size snapshot.
    /// </summary>
    public StatusLightStateVectorEnumerator(StatusLightStateVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public StatusLightStateProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        // Compares against the live Count, so Current throws if the vector shrank below the
        // current position.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (StatusLightStateProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Reads Count on every step, so a change in size does not end enumeration and only moves where
    /// it stops. Example: if Count is 3 at the start and grows to 4 midway, MoveNext goes on to
    /// index 3.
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

  public uint NativeSize() {
    uint ret = NativeBindings.StatusLightStateVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public StatusLightStateProxy getitem(int index) {
    // The native result is cast to StatusLightStateProxy rather than wrapped in a new proxy
    // object.
    StatusLightStateProxy ret = (StatusLightStateProxy)NativeBindings.StatusLightStateVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Creates an empty native vector owned by this wrapper, so Dispose will delete it.
  /// </summary>
  public StatusLightStateVector() : this(NativeBindings.new_StatusLightStateVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
