/*
 * Presents a native vector of measurement modes as a read-only .NET sequence. size and getitem
 * each make one native call and rethrow any pending native exception; Count and the indexer sit on
 * top of them. The nested enumerator re-reads Count on every MoveNext and caches the fetched item
 * for Current. The native vector is deleted on Dispose or finalization only if this wrapper owns
 * it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class MeasurementModeVector : IEnumerable<MeasurementModeProxy> , IEnumerable {
  /// <summary>
  /// Set for vectors made by the public constructor; for the internal constructor the caller states
  /// whether the native memory passes to this wrapper.
  /// </summary>
  protected bool swigCMemOwn;
  private HandleRef swigCPtr;

  internal MeasurementModeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef ties the pointer to this wrapper, so the wrapper stays alive for the length of any
    // native call given swigCPtr.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(MeasurementModeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MeasurementModeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock makes Dispose and the finalizer agree: whichever runs first deletes and zeroes the
    // handle, and the other finds zero and skips.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_MeasurementModeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public MeasurementModeProxy this[int index]  {
    get => getitem(index);
  }

  public int Count {
    // Each read is a native call; the uint is cast unchecked to int.
    get => (int)size();
  }

  System.Collections.Generic.IEnumerator<MeasurementModeProxy> System.Collections.Generic.IEnumerable<MeasurementModeProxy>.GetEnumerator() {
    return new MeasurementModeVectorEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new MeasurementModeVectorEnumerator(this);
  }

  public MeasurementModeVectorEnumerator GetEnumerator() {
    return new MeasurementModeVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class MeasurementModeVectorEnumerator : System.Collections.Generic.IEnumerator<MeasurementModeProxy> {
    private MeasurementModeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public MeasurementModeVectorEnumerator(MeasurementModeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public MeasurementModeProxy Current {
      get {
        if (currentIndex == -1) {
          throw new InvalidOperationException("Enumeration not started.");
        }

        // This only throws if the vector shrank after the last move, since MoveNext never sets an
        // index of Count or more.
        if (currentIndex > collectionRef.Count - 1) {
          throw new InvalidOperationException("Enumeration finished.");
        }

        return (MeasurementModeProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get => Current;
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      // Example on an empty vector: 0 < 0 is false, so the first call returns false and Current
      // would still throw "not started".
      bool moveOkay = (currentIndex+1 < size) ? true : false;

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
    uint ret = NativeBindings.MeasurementModeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public MeasurementModeProxy getitem(int index) {
    // The index is not checked on this side, and the int result is cast straight to the enum.
    int ret = NativeBindings.MeasurementModeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (MeasurementModeProxy)ret;
  }

  public MeasurementModeVector() : this(NativeBindings.new_MeasurementModeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
