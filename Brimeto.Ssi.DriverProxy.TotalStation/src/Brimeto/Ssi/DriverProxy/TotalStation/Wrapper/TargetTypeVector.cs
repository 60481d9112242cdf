/*
 * Lets .NET code enumerate and index a native vector of target type values through a HandleRef to
 * that vector. Count, the indexer and the enumerator all read through size and getitem, which call
 * NativeBindings and throw any exception the native side left pending. Ownership decides cleanup:
 * Dispose, also reached from the finalizer, deletes the native vector only when this object owns
 * it, then zeroes the handle so later calls do nothing.
 */
using System;
using System.Runtime.InteropServices;


using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
public class TargetTypeVector : IEnumerable<TargetTypeProxy> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Vectors wrapped with cMemoryOwn false are never deleted here, only detached on Dispose.
  /// </summary>
  internal TargetTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(TargetTypeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TargetTypeVector() {
    Dispose();
  }

  /// <summary>
  /// Takes the lock on this instance so the ownership flag and handle are checked and cleared
  /// together.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TargetTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public TargetTypeProxy this[int index]  
    {
      get => getitem(index);
    }

    /// <summary>
    /// Each read makes a native size call, so loops that test Count per pass query native code each
    /// time.
    /// </summary>
    public int Count 
    {
      get => (int)size();
    }

    IEnumerator<TargetTypeProxy> IEnumerable<TargetTypeProxy>.GetEnumerator() {
      return new TargetTypeVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new TargetTypeVectorEnumerator(this);
    }

    public TargetTypeVectorEnumerator GetEnumerator() {
      return new TargetTypeVectorEnumerator(this);
    }

    /// <summary>
    /// Walks the vector by index instead of copying it, so elements added or removed mid-loop are
    /// seen by later MoveNext calls.
    /// </summary>
    public sealed class TargetTypeVectorEnumerator : System.Collections.Generic.IEnumerator<TargetTypeProxy>, System.Collections.IEnumerator {
      private TargetTypeVector collectionRef;
      private int currentIndex;
      private object currentObject;

      public TargetTypeVectorEnumerator(TargetTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public TargetTypeProxy Current {
        get {
          if(currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          if(currentIndex > collectionRef.Count - 1)
            throw new InvalidOperationException("Enumeration finished.");
          return (TargetTypeProxy)currentObject;
        }
      }

      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      public bool MoveNext() {
        int size = collectionRef.Count;
        // With a size of 2, calls from index -1 and index 0 succeed, moving to 0 and then 1; the
        // call from index 1 tests 2 < 2, returns false and leaves the index at 1.
        bool moveOkay = (currentIndex+1 < size) && (size > 0);
        if (moveOkay) {
          currentIndex++;
          // Reads the element right away so Current can return it without another native call.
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

    /// <summary>
    /// The size comes back unsigned and is checked for a pending native exception before it is
    /// returned.
    /// </summary>
    public uint size() {
      uint ret = NativeBindings.TargetTypeVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public TargetTypeProxy getitem(int index) {
      int ret = NativeBindings.TargetTypeVector_getitem(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      // The int returned by native code is cast directly to TargetTypeProxy, with no check that it
      // matches a defined value.
      return (TargetTypeProxy)ret;
    }

  public TargetTypeVector() : this(NativeBindings.new_TargetTypeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
