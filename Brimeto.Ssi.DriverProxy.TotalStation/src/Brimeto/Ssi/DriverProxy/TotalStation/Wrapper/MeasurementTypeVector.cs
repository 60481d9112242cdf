/*
 * Presents a native vector of measurement types as a read-only enumerable of MeasurementTypeProxy
 * values. Count and the indexer call into the native vector on every use, through size and
 * getitem. The nested enumerator builds only on those two, so each MoveNext makes one size call
 * and one item fetch, and each read of Current makes another size call. Dispose deletes the native
 * vector only when this wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class MeasurementTypeVector : IEnumerable<MeasurementTypeProxy>
 {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal MeasurementTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper reachable while a native call is using the pointer.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(MeasurementTypeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MeasurementTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared first, so a repeated Dispose or a later finalizer run does not
          // delete the vector again.
          swigCMemOwn = false;
          NativeBindings.delete_MeasurementTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public MeasurementTypeProxy this[int index]  
    {
        get 
        {  
	return getitem(index);
        } 
    }

    public int Count  
    {  
        get 
        {
	return (int)size();
        }
    } 

  IEnumerator<MeasurementTypeProxy> IEnumerable<MeasurementTypeProxy>.GetEnumerator() {
    return new MeasurementTypeVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new MeasurementTypeVectorEnumerator(this);
  }

  public MeasurementTypeVectorEnumerator GetEnumerator() {
    return new MeasurementTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed class MeasurementTypeVectorEnumerator : System.Collections.Generic.IEnumerator<MeasurementTypeProxy>, System.Collections.IEnumerator {
    private MeasurementTypeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public MeasurementTypeVectorEnumerator(MeasurementTypeVector collection) {
      collectionRef = collection;
      // The value -1 means no element has been reached yet, so MoveNext must be called before
      // Current.
      currentIndex = -1;
      currentObject = null;
    }


    // Type-safe iterator Current
    public MeasurementTypeProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        // Count is read again here, so Current throws if the native vector shrank below the cached
        // index. If the size is unchanged after MoveNext returned false, the index stays on the
        // last item and Current still returns it.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (MeasurementTypeProxy)currentObject;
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
      // With Count 3, calls starting from -1 return true at indices 0, 1 and 2. The fourth call
      // fails because 3 < 3 is false, and the index stays at 2.
      bool moveOkay = (currentIndex+1 < size) && (size != 0);
      if (moveOkay) {
        currentIndex++;
        // The item is fetched once here and cached, so Current does not go back to the native side
        // for it.
        currentObject = collectionRef[currentIndex];
      }
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    public void Dispose() {
        // Only the cursor is cleared. The vector and its native object are left alone.
        currentIndex = -1;
        currentObject = null;
    }
  }

  public uint size() {
    uint ret = NativeBindings.MeasurementTypeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public MeasurementTypeProxy getitem(int index) {
    // There is no managed range check: the index goes straight to the native side, and any error
    // it reports comes back through the pending-exception check.
    int ret = NativeBindings.MeasurementTypeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (MeasurementTypeProxy)ret;
  }

  /// <summary>
  /// The native vector created here is owned, so Dispose or the finalizer deletes it.
  /// </summary>
  public MeasurementTypeVector() : this(NativeBindings.new_MeasurementTypeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
