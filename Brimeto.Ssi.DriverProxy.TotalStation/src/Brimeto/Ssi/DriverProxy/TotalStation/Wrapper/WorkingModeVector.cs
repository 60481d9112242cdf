/*
 * Presents a native vector of working modes as a read-only .NET enumerable. Count and the indexer
 * forward to Size and getitem. Each of these makes a native call through NativeBindings and then
 * checks ExceptionState. The nested enumerator walks indices upward from -1, reads Count again on
 * every MoveNext and fetches each element by index, keeping only the current index and element.
 * The public constructor creates an empty native vector that this wrapper owns and releases in
 * Dispose or on finalization.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Collections.Generic;
    
    /// <summary>
    /// The collection of working modes.
    /// </summary>
#pragma warning disable 1591

    public class WorkingModeVector : IEnumerable<WorkingModeProxy>
  {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal WorkingModeVector(IntPtr cPtr, bool cMemoryOwn)
    {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    /// <summary>
    /// A null vector maps to a zero handle for native calls.
    /// </summary>
    internal static HandleRef GetHandleRef(WorkingModeVector obj)
    {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~WorkingModeVector()
    {
      Dispose();
    }

    public virtual void Dispose()
    {
      lock(this)
      {
        // Only owning instances delete the native vector, and the zeroed handle makes a later
        // Dispose or the finalizer a no-op.
        if(swigCPtr.Handle != IntPtr.Zero)
        {
          if (swigCMemOwn)
          {
            swigCMemOwn = false;
            NativeBindings.delete_WorkingModeVector(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public WorkingModeProxy this[int index]  
    {
        get {
            // The index is not range-checked here; any error comes from the native getitem through
            // ExceptionState.
            return getitem(index);
            }
    }

    public int Count {
        get {
            // The native size is a uint cast to int; a size above int.MaxValue would come out
            // negative.
            return (int)Size();
            }
    }

    System.Collections.Generic.IEnumerator<WorkingModeProxy> System.Collections.Generic.IEnumerable<WorkingModeProxy>.GetEnumerator() {
        return new WorkingModeVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new WorkingModeVectorEnumerator(this);
    }

    /// <summary>
    /// foreach binds to this public method and gets the sealed enumerator type directly; the
    /// interface versions return the same enumerator.
    /// </summary>
    public WorkingModeVectorEnumerator GetEnumerator() {
      return new WorkingModeVectorEnumerator(this);
    }

    // Type-safe enumerator
    public sealed class WorkingModeVectorEnumerator :
      System.Collections.Generic.IEnumerator<WorkingModeProxy>,
      System.Collections.IEnumerator
    {
      WorkingModeVector collectionRef;
      /// <summary>
      /// -1 means positioned before the first element.
      /// </summary>
      int currentIndex;
      object currentObject;
      public WorkingModeVectorEnumerator(WorkingModeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      // Type-safe iterator Current
      public WorkingModeProxy Current {
        get {
          // Reading Current before the first MoveNext throws.
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          // MoveNext never moves past the last index, so this throws only if the vector shrank
          // after the last move.
          if (currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (WorkingModeProxy)currentObject;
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
        // With size 2, the index moves -1→0 and 0→1; at 1 the test 2<2 fails, so it returns false
        // and the index stays at 1.
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          // Each element is fetched once per move and cached, so repeated reads of Current make no
          // further native calls.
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
            // Disposing only resets the position, like Reset; the vector itself is untouched.
            currentIndex = -1;
            currentObject = null;
        }
    }

    public uint Size() {
      uint ret = NativeBindings.WorkingModeVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public WorkingModeProxy getitem(int index) {
        // The native result is cast to WorkingModeProxy before the pending-exception check.
        WorkingModeProxy ret = (WorkingModeProxy)NativeBindings.WorkingModeVector_getitem(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    /// <summary>
    /// Creates an empty native vector owned by this wrapper.
    /// </summary>
    public WorkingModeVector() : this(NativeBindings.new_WorkingModeVector(), true) {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }
  }

#pragma warning restore 1591
}
