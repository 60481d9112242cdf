/*
 * Gives .NET code read-only, enumerable access to a native vector of target aiming parameter
 * values through a HandleRef to its memory. Each native call made by size, getitem and the public
 * constructor is followed by a check of NativeBindings.ExceptionState, and a pending native
 * exception is taken and thrown in place of the result. Dispose, also run from the finalizer,
 * deletes the native vector only when this object owns it and then clears the handle. Enumeration
 * uses a nested enumerator that steps an index up from -1 and fetches each element on demand
 * through the indexer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class TargetAimingParameterTypeVector : IEnumerable<TargetAimingParameterTypeProxy> 
 {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// cMemoryOwn decides whether Dispose deletes the native vector; false leaves the memory to
  /// whoever created it.
  /// </summary>
  internal TargetAimingParameterTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(TargetAimingParameterTypeVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }


  ~TargetAimingParameterTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock makes the ownership check, the delete and the handle reset one step, so concurrent
    // Dispose calls cannot both delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TargetAimingParameterTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // After the first Dispose the finalizer is suppressed, so it will not run Dispose a second
      // time for this object.
      GC.SuppressFinalize(this);
    }
  }

    public TargetAimingParameterTypeProxy this[int index]  
    {
      get => getitem(index);
    }

    public int Count 
    {
      get => (int)size();
    }

    IEnumerator<TargetAimingParameterTypeProxy> IEnumerable<TargetAimingParameterTypeProxy>.GetEnumerator() {
      return new TargetAimingParameterTypeVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new TargetAimingParameterTypeVectorEnumerator(this);
    }

    /// <summary>
    /// The public overload returns the concrete enumerator type, which foreach binds to directly;
    /// the two explicit interface versions serve callers holding the vector as IEnumerable.
    /// </summary>
    public TargetAimingParameterTypeVectorEnumerator GetEnumerator() {
      return new TargetAimingParameterTypeVectorEnumerator(this);
    }

    public sealed class TargetAimingParameterTypeVectorEnumerator : System.Collections.Generic.IEnumerator<TargetAimingParameterTypeProxy>, System.Collections.IEnumerator {
      private TargetAimingParameterTypeVector collectionRef;
      private int currentIndex;
      private object currentObject;

      public TargetAimingParameterTypeVectorEnumerator(TargetAimingParameterTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public TargetAimingParameterTypeProxy Current {
        get {
          if(currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          // A failed MoveNext leaves the index on the last element, so this check fires only when
          // the vector has shrunk below that index since it was read.
          if(currentIndex > collectionRef.Count - 1)
            throw new InvalidOperationException("Enumeration finished.");
          return (TargetAimingParameterTypeProxy)currentObject;
        }
      }

      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      public bool MoveNext() {
        int size = collectionRef.Count;
        // Index 1 of a two-element vector gives 2 < 2, which is false, so the enumerator stays on
        // index 1 and reports the end.
        bool moveOkay = (currentIndex+1 < size) && (size > 0);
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

    /// <summary>
    /// Only rewinds the enumerator; it holds no native resource of its own to release.
    /// </summary>
    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

    public uint size() {
      uint ret = NativeBindings.TargetAimingParameterTypeVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public TargetAimingParameterTypeProxy getitem(int index) {
      int ret = NativeBindings.TargetAimingParameterTypeVector_getitem(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      // The element arrives from native code as an int and is cast directly to
      // TargetAimingParameterTypeProxy.
      return (TargetAimingParameterTypeProxy)ret;
    }

  public TargetAimingParameterTypeVector() : this(NativeBindings.new_TargetAimingParameterTypeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
