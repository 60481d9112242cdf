/*
 * Exposes a native vector of measurement parameter types as a read-only .NET sequence. Its two
 * native calls, size and getitem, back Count and the indexer, and each rethrows a pending native
 * exception right after the call. The nested enumerator moves by index through the indexer and
 * keeps the last item fetched. Ownership of the native vector is fixed at construction and decides
 * whether Dispose deletes it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class MeasurementParameterTypeVector : IEnumerable<MeasurementParameterTypeProxy> , IEnumerable {
  /// <summary>
  /// When false, Dispose only drops the pointer and the native vector is left to whoever owns it.
  /// </summary>
  protected bool swigCMemOwn;
  private HandleRef swigCPtr;

  internal MeasurementParameterTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(MeasurementParameterTypeVector obj) {
    // A null argument maps to a zero handle, so passing null yields a null native pointer rather
    // than an exception here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MeasurementParameterTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // After the first Dispose the handle is zero, so any later call, including the finalizer's,
      // only suppresses finalization.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_MeasurementParameterTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public MeasurementParameterTypeProxy this[int index]  {
    get => getitem(index);
  }

  public int Count {
    // Count comes from a native size() call on every read, with no caching.
    get => (int)size();
  }

  System.Collections.Generic.IEnumerator<MeasurementParameterTypeProxy> System.Collections.Generic.IEnumerable<MeasurementParameterTypeProxy>.GetEnumerator() {
    return new MeasurementParameterTypeVectorEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new MeasurementParameterTypeVectorEnumerator(this);
  }

  public MeasurementParameterTypeVectorEnumerator GetEnumerator() {
    // foreach binds to this public, concretely typed method, so its loops avoid the interface
    // versions.
    return new MeasurementParameterTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class MeasurementParameterTypeVectorEnumerator : System.Collections.Generic.IEnumerator<MeasurementParameterTypeProxy> {
    private MeasurementParameterTypeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public MeasurementParameterTypeVectorEnumerator(MeasurementParameterTypeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public MeasurementParameterTypeProxy Current {
      get {
        if (currentIndex == -1) {
          throw new InvalidOperationException("Enumeration not started.");
        }

        // Index values range from -1 to Count-1 under MoveNext, so this fires only when Count has
        // fallen since the enumerator last moved.
        if (currentIndex > collectionRef.Count - 1) {
          throw new InvalidOperationException("Enumeration finished.");
        }

        return (MeasurementParameterTypeProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get => Current;
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      // The bound is re-read from Count on every call, so the walk follows the size at each step;
      // with Count 3, three calls succeed and the fourth returns false.
      bool moveOkay = (currentIndex+1 < size) ? true : false;

      if (moveOkay) {
        currentIndex++;
        currentObject = collectionRef[currentIndex];
      }

      return moveOkay;
    }

    public void Reset() {
      // Back to -1, so Current throws until MoveNext is called again.
      currentIndex = -1;
      currentObject = null;
    }

    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

  public uint size() {
    uint ret = NativeBindings.MeasurementParameterTypeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public MeasurementParameterTypeProxy getitem(int index) {
    // No bounds check here; the int from native code is cast to the enum as is.
    int ret = NativeBindings.MeasurementParameterTypeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (MeasurementParameterTypeProxy)ret;
  }

  public MeasurementParameterTypeVector() : this(NativeBindings.new_MeasurementParameterTypeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
