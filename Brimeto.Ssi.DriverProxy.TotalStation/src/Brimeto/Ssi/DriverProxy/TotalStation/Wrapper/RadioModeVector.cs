/*
 * Gives read-only, enumerable access to a native vector of RadioModeProxy values. Count and the
 * indexer query the native side on each use through size and getitem. The nested enumerator steps
 * through indices using only those two members and caches the last item it fetched. The native
 * vector is deleted by Dispose or the finalizer only if this wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class RadioModeVector : IEnumerable<RadioModeProxy>
 {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal RadioModeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // The HandleRef pairs the pointer with this wrapper, so the wrapper cannot be collected while
    // a native call is using it.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(RadioModeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RadioModeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Clearing ownership before deleting means only the first Dispose, whether called
          // directly or from the finalizer, frees the vector.
          swigCMemOwn = false;
          NativeBindings.delete_RadioModeVector(swigCPtr);
        }
        // Zeroing the handle makes later native calls through this wrapper get a null pointer, and
        // it gives all disposed wrappers the same handle.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public RadioModeProxy this[int index]  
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

  IEnumerator<RadioModeProxy> IEnumerable<RadioModeProxy>.GetEnumerator() {
    return new RadioModeVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new RadioModeVectorEnumerator(this);
  }

  public RadioModeVectorEnumerator GetEnumerator() {
    return new RadioModeVectorEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed class RadioModeVectorEnumerator : System.Collections.Generic.IEnumerator<RadioModeProxy>, System.Collections.IEnumerator {
    private RadioModeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public RadioModeVectorEnumerator(RadioModeVector collection) {
      collectionRef = collection;
      // Starting at -1 makes the first MoveNext land on index 0.
      currentIndex = -1;
      currentObject = null;
    }


    // Type-safe iterator Current
    public RadioModeProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        // Count is fetched again on every read, so a vector that shrank past the current index
        // makes Current throw, not return the cached item.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (RadioModeProxy)currentObject;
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
      // The size is read fresh on each step, so items added natively during enumeration are
      // visited too. With Count 2, calls return true at 0 and 1, then false with the index left at
      // 1.
      bool moveOkay = (currentIndex+1 < size) && (size != 0);
      if (moveOkay) {
        currentIndex++;
        // The item is read through the indexer and kept until the next successful MoveNext.
        currentObject = collectionRef[currentIndex];
      }
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    public void Dispose() {
        // Disposing the enumerator only resets its cursor. It does not dispose the RadioModeVector
        // it walks.
        currentIndex = -1;
        currentObject = null;
    }
  }

  public uint size() {
    uint ret = NativeBindings.RadioModeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public RadioModeProxy getitem(int index) {
    int ret = NativeBindings.RadioModeVector_getitem(swigCPtr, index);
    // The native int is cast to the enum unchecked, and the index is not range-checked before the
    // native call.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (RadioModeProxy)ret;
  }

  /// <summary>
  /// A newly created native vector, owned by this wrapper.
  /// </summary>
  public RadioModeVector() : this(NativeBindings.new_RadioModeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
