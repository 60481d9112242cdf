/*
 * Wraps a native vector of laser pointer operation modes as a read-only .NET sequence. Count and
 * the indexer each make one native call (size, getitem) and then rethrow any pending native
 * exception. The nested enumerator walks indices 0 to Count-1 through the indexer, so each step
 * costs two native calls. The native pointer lives in swigCPtr and is deleted on Dispose or
 * finalization only when swigCMemOwn is set.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class LaserPointerOperationModeVector : IEnumerable<LaserPointerOperationModeProxy> , IEnumerable {
  /// <summary>
  /// True when this wrapper must delete the native vector; the public constructor always sets it,
  /// the internal one takes it from the caller.
  /// </summary>
  protected bool swigCMemOwn;
  private HandleRef swigCPtr;

  internal LaserPointerOperationModeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper reachable for the length of each native call that receives it,
    // so the finalizer cannot run Dispose partway through such a call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(LaserPointerOperationModeVector obj) {
    // A null wrapper becomes a zero handle, so native code receives a null pointer rather than
    // this line throwing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LaserPointerOperationModeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // The handle is zeroed after the delete, so a repeat call, or the finalizer after an explicit
    // Dispose, skips the delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_LaserPointerOperationModeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public LaserPointerOperationModeProxy this[int index]  {
    get => getitem(index);
  }

  public int Count {
    // The uint from size() is cast unchecked, so a size above int.MaxValue would come out
    // negative.
    get => (int)size();
  }

  System.Collections.Generic.IEnumerator<LaserPointerOperationModeProxy> System.Collections.Generic.IEnumerable<LaserPointerOperationModeProxy>.GetEnumerator() {
    return new LaserPointerOperationModeVectorEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new LaserPointerOperationModeVectorEnumerator(this);
  }

  public LaserPointerOperationModeVectorEnumerator GetEnumerator() {
    return new LaserPointerOperationModeVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class LaserPointerOperationModeVectorEnumerator : System.Collections.Generic.IEnumerator<LaserPointerOperationModeProxy> {
    private LaserPointerOperationModeVector collectionRef;
    private int currentIndex;
    private object currentObject;

    public LaserPointerOperationModeVectorEnumerator(LaserPointerOperationModeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public LaserPointerOperationModeProxy Current {
      get {
        if (currentIndex == -1) {
          throw new InvalidOperationException("Enumeration not started.");
        }

        // MoveNext never moves past Count-1, so this branch is reached only if Count has dropped
        // below the stored index since the last move.
        if (currentIndex > collectionRef.Count - 1) {
          throw new InvalidOperationException("Enumeration finished.");
        }

        return (LaserPointerOperationModeProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get => Current;
    }

    public bool MoveNext() {
      int size = collectionRef.Count;
      // Example with Count 2: calls take the index from -1 to 0, then to 1; the third call sees 2
      // < 2 false, leaves the index at 1 and returns false.
      bool moveOkay = (currentIndex+1 < size) ? true : false;

      if (moveOkay) {
        currentIndex++;
        // The item is fetched once per move and cached, so Current needs no getitem call.
        currentObject = collectionRef[currentIndex];
      }

      return moveOkay;
    }

    public void Reset() {
      currentIndex = -1;
      currentObject = null;
    }

    public void Dispose() {
      // Only the position is cleared; the vector is not disposed, as the enumerator does not own
      // it.
      currentIndex = -1;
      currentObject = null;
    }
  }

  public uint size() {
    uint ret = NativeBindings.LaserPointerOperationModeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public LaserPointerOperationModeProxy getitem(int index) {
    // There is no range check on this side; the index goes to the native call as given, and the
    // returned int is cast straight to the enum.
    int ret = NativeBindings.LaserPointerOperationModeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return (LaserPointerOperationModeProxy)ret;
  }

  public LaserPointerOperationModeVector() : this(NativeBindings.new_LaserPointerOperationModeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
