/*
 * Presents a native vector of search parameter types as a read-only enumerable collection. Count,
 * the indexer and enumeration all go through Size and getitem, which call NativeBindings and
 * rethrow any pending native exception. The nested enumerator keeps only the vector and an index
 * and fetches each element on demand, so it reads the native contents as they are at each step.
 * Dispose passes an owned pointer to NativeBindings.aea once and zeroes the handle.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class SearchParameterTypeVector : global::System.Collections.Generic.IEnumerable<SearchParameterTypeProxy>
 {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SearchParameterTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(SearchParameterTypeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SearchParameterTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.aea(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public SearchParameterTypeProxy this[int index]
  {
    get
    {
      // There is no range check here. An out-of-range index goes straight to the native call in
      // getitem, and only an error reported through ExceptionState becomes an exception.
      return getitem(index);
    }
  }

  public int Count       {
    get {
      // The uint from Size is cast to int to give a collection-style Count.
      return (int)Size();
    } 
  }

  global::System.Collections.Generic.IEnumerator<SearchParameterTypeProxy> global::System.Collections.Generic.IEnumerable<SearchParameterTypeProxy>.GetEnumerator() {
        return new SearchParameterTypeVectorEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return new SearchParameterTypeVectorEnumerator(this);
  }

  public SearchParameterTypeVectorEnumerator GetEnumerator() {
        return new SearchParameterTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
    public sealed class SearchParameterTypeVectorEnumerator : global::System.Collections.Generic.IEnumerator<SearchParameterTypeProxy>, System.IDisposable
    , System.Collections.IEnumerator
   {
    private SearchParameterTypeVector collectionRef;
    private int currentIndex;
    /// <summary>
    /// Holds the element fetched by the last successful MoveNext, stored as object.
    /// </summary>
    private object currentObject;

    public SearchParameterTypeVectorEnumerator(SearchParameterTypeVector collection) {
       collectionRef = collection;
              Reset();
      }

      public SearchParameterTypeProxy Current {
        get {
                    if (currentIndex == -1)
                            throw new InvalidOperationException("Enumeration not started.");
                    // This compares against Count as read now, so a position that was valid can
                    // report finished if the vector has shrunk.
                    if (currentIndex > collectionRef.Count - 1)
                            throw new InvalidOperationException("Enumeration finished.");
                    return (SearchParameterTypeProxy)currentObject;
      } 
    }

    object System.Collections.IEnumerator.Current {
        get {
                    return Current;
    }
  }

          public bool MoveNext() {
                // Count is re-read, and so Size called, on every step. With 3 items the index goes
                // -1, 0, 1, 2. The fourth call finds 2 + 1 < 3 false, returns false and leaves the
                // index and current object on the last item.
                int size = collectionRef.Count;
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

  public void Dispose()
  {
       // Returns the enumerator to its not-started state, as Reset does, so Current throws
       // afterwards. The vector itself is not disposed.
       currentIndex = -1;
       currentObject = null;
  }

 }

  public uint Size() {
    uint ret = NativeBindings.adx(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public SearchParameterTypeProxy getitem(int index) {
    int ret = NativeBindings.ady(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // The native int is cast straight to SearchParameterTypeProxy, with no check that it matches a
    // defined value.
    return (SearchParameterTypeProxy)ret;
  }

  public SearchParameterTypeVector() : this(NativeBindings.adz(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
