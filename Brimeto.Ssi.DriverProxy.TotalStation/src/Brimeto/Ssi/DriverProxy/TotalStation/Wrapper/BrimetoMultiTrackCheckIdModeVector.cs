/*
 * Wraps a native vector of BrimetoMultiTrackCheckIdModeProxy items so C# code can count them,
 * index them and use foreach over them. The wrapper keeps the native pointer and an ownership
 * flag. Dispose, whether called by user code or by the finalizer, frees the native vector only if
 * this wrapper owns it, and then clears the pointer. Each native call is followed by a check of
 * NativeBindings.ExceptionState, which turns any recorded native error into a managed exception.
 * Enumeration goes through the indexer one index at a time, with Count read again on each step.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Read-only view over a native vector of BrimetoMultiTrackCheckIdModeProxy; each Count or indexer
/// access goes to native code.
/// </summary>
public class BrimetoMultiTrackCheckIdModeVector : IEnumerable<BrimetoMultiTrackCheckIdModeProxy> 
                {
 /// <summary>
 /// Pointer to the native vector, paired with this wrapper so the wrapper cannot be collected in
 /// the middle of a native call; it becomes zero after Dispose.
 /// </summary>
 private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native vector; false means some other owner frees it.
  /// </summary>
  protected bool swigCMemOwn;

  internal BrimetoMultiTrackCheckIdModeVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(BrimetoMultiTrackCheckIdModeVector obj) {
    // Gives native calls a zero handle when the wrapper is null, so null needs no special case at
    // the call site.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~BrimetoMultiTrackCheckIdModeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock and the flag reset together make a repeated or concurrent Dispose delete the native
    // vector at most once.
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_BrimetoMultiTrackCheckIdModeVector(swigCPtr);
        }
        // The pointer is zeroed even when not owned, so the wrapper no longer refers to the native
        // vector.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public BrimetoMultiTrackCheckIdModeProxy this[int index]  {
    get { return getitem(index); }
  }

  public int Count {
    // Native size is unsigned and is narrowed to int here; each read is a fresh native call.
    get { return (int)GetSize(); }
  }


    System.Collections.Generic.IEnumerator<BrimetoMultiTrackCheckIdModeProxy> IEnumerable<BrimetoMultiTrackCheckIdModeProxy>.GetEnumerator()
    {
        return new BrimetoMultiTrackCheckIdModeVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return new BrimetoMultiTrackCheckIdModeVectorEnumerator(this);
    }

    public BrimetoMultiTrackCheckIdModeVectorEnumerator GetEnumerator()
    {
        return new BrimetoMultiTrackCheckIdModeVectorEnumerator(this);
    }

    public sealed class BrimetoMultiTrackCheckIdModeVectorEnumerator : IEnumerator<BrimetoMultiTrackCheckIdModeProxy>
    {
        /// <summary>
        /// Starts at -1 (before the first item); Reset and Dispose return it there without touching
        /// the collection.
        /// </summary>
        private int position = -1;
        private BrimetoMultiTrackCheckIdModeVector collection;
        private object curObject;

        public BrimetoMultiTrackCheckIdModeVectorEnumerator(BrimetoMultiTrackCheckIdModeVector collection)
        {
            this.collection = collection;
        }

        public BrimetoMultiTrackCheckIdModeProxy Current
        {
            get
            {
                if (position == -1)
                {
                    throw new InvalidOperationException("Enumeration not started.");
                }
                // Count is re-read on each access, so this throws only when the native vector has
                // shrunk below position + 1. After the end is reached, position stays on the last
                // index and the last item keeps being returned.
                if (position > collection.Count - 1)
                {
                    throw new InvalidOperationException("Enumeration finished.");
                }
                return (BrimetoMultiTrackCheckIdModeProxy)curObject;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public bool MoveNext()
        {
            int size = collection.Count;
            // With Count 3, calls move to positions 0, 1 and 2 and return true; the fourth finds 2
            // + 1 < 3 false and leaves position unchanged. An empty vector returns false on the
            // first call.
            bool moveOkay = (position + 1 < size) ? true : false;
            if (moveOkay)
            {
                position++;
                // The fetched item is kept in curObject, so Current does not call the native
                // getter.
                curObject = collection[position];
            }
            return moveOkay;
        }

        public void Reset()
        {
            position = -1;
            curObject = null;
        }

        public void Dispose()
        {
            position = -1;
            curObject = null;
        }
    }
  public uint GetSize() {
    uint ret = NativeBindings.BrimetoMultiTrackCheckIdModeVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public BrimetoMultiTrackCheckIdModeProxy getitem(int index) {
    BrimetoMultiTrackCheckIdModeProxy ret = (BrimetoMultiTrackCheckIdModeProxy)NativeBindings.BrimetoMultiTrackCheckIdModeVector_getitem(swigCPtr, index);
    // Errors raised in native code are stored as pending rather than thrown, so they are taken and
    // thrown here.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Builds a new native vector and marks it owned, so it is freed on Dispose or finalization.
  /// </summary>
  public BrimetoMultiTrackCheckIdModeVector() : this(NativeBindings.new_BrimetoMultiTrackCheckIdModeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
