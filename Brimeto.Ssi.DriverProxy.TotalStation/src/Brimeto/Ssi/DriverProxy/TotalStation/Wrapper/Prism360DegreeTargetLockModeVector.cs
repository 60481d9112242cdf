/*
 * Exposes a native vector of Prism360DegreeTargetLockModeProxy values as a read-only IEnumerable.
 * The indexer forwards to getitem and Count to size, and each of these calls the native vector
 * every time, with no managed copy. The nested enumerator walks indices through those two members,
 * so it always sees the vector's current native size. Ownership of the native object comes from
 * the constructor used: the public one owns it, while the internal one follows its cMemoryOwn
 * argument.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class Prism360DegreeTargetLockModeVector : IEnumerable<Prism360DegreeTargetLockModeProxy>
 {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Prism360DegreeTargetLockModeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // With cMemoryOwn false the wrapper only borrows the pointer and never deletes it.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(Prism360DegreeTargetLockModeVector obj) {
    // A null wrapper maps to a zero handle, so native functions can be given a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Prism360DegreeTargetLockModeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // The flag is reset before the native delete, so a later call from the finalizer cannot
        // free the vector a second time.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_Prism360DegreeTargetLockModeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Once disposed, the finalizer is no longer needed. It runs even when the handle was already
      // zero, so repeated Dispose calls are harmless.
      GC.SuppressFinalize(this);
    }
  }

    public Prism360DegreeTargetLockModeProxy this[int index]  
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

  IEnumerator<Prism360DegreeTargetLockModeProxy> IEnumerable<Prism360DegreeTargetLockModeProxy>.GetEnumerator() {
    return new Prism360DegreeTargetLockModeVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new Prism360DegreeTargetLockModeVectorEnumerator(this);
  }

  public Prism360DegreeTargetLockModeVectorEnumerator GetEnumerator() {
    return new Prism360DegreeTargetLockModeVectorEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed class Prism360DegreeTargetLockModeVectorEnumerator : System.Collections.Generic.IEnumerator<Prism360DegreeTargetLockModeProxy>, System.Collections.IEnumerator {
    /// <summary>
    /// Holding the vector here keeps the wrapper, and so its native vector, from being finalized
    /// while enumeration is in progress.
    /// </summary>
    private Prism360DegreeTargetLockModeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public Prism360DegreeTargetLockModeVectorEnumerator(Prism360DegreeTargetLockModeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }


    // Type-safe iterator Current
    public Prism360DegreeTargetLockModeProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        // If the vector shrinks under the enumerator, for example from 5 to 2 elements while the
        // index is 3, Current throws "Enumeration finished." instead of returning the cached
        // value.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (Prism360DegreeTargetLockModeProxy)currentObject;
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
      // On an empty vector the first call fails at once, and Current then still throws
      // "Enumeration not started." because the index stays at -1.
      bool moveOkay = (currentIndex+1 < size) && (size != 0);
      if (moveOkay) {
        currentIndex++;
        // The fetched value is stored so that Current only needs a size check, not a second item
        // fetch.
        currentObject = collectionRef[currentIndex];
      }
      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      // Reset and Dispose do the same thing. Either leaves the enumerator ready for a fresh pass
      // with MoveNext.
      currentObject = null;
    }

    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  public uint size() {
    // The native size is unsigned. Count narrows it to int for the enumerator's index arithmetic.
    uint ret = NativeBindings.Prism360DegreeTargetLockModeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public Prism360DegreeTargetLockModeProxy getitem(int index) {
    // The index is not checked here. Out-of-range handling is left to the native getitem, and any
    // error it reports is rethrown.
    int ret = NativeBindings.Prism360DegreeTargetLockModeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (Prism360DegreeTargetLockModeProxy)ret;
  }

  /// <summary>
  /// The new native vector belongs to this wrapper, which deletes it on Dispose or finalization.
  /// </summary>
  public Prism360DegreeTargetLockModeVector() : this(NativeBindings.new_Prism360DegreeTargetLockModeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
