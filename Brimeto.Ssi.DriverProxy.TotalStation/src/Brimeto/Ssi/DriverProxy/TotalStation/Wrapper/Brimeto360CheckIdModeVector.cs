/*
 * Lets managed code index, count and enumerate the Brimeto360CheckIdModeProxy items of a native
 * vector held by handle. Each constructor records the handle and whether this wrapper owns it.
 * Dispose can be called directly or by the finalizer; it deletes the native vector only when the
 * wrapper owns it, then zeroes the handle. After each native call the code checks
 * NativeBindings.ExceptionState and rethrows any error the native side recorded. The nested
 * enumerator reads items through the indexer from index 0 upward and asks for Count on every step.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Read-only view over a native vector of Brimeto360CheckIdModeProxy; Count and items are fetched
/// from native code on each access.
/// </summary>
public class Brimeto360CheckIdModeVector : IEnumerable<Brimeto360CheckIdModeProxy> 
                {
 /// <summary>
 /// The HandleRef keeps this wrapper reachable while a native call uses the pointer; Dispose
 /// replaces it with a zero handle.
 /// </summary>
 private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native vector; a wrapper built over a pointer it does not own
  /// passes false.
  /// </summary>
  protected bool swigCMemOwn;

  internal Brimeto360CheckIdModeVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(Brimeto360CheckIdModeVector obj) {
    // A null wrapper becomes a zero handle, so callers can pass null straight through to native
    // code.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~Brimeto360CheckIdModeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete, so a second Dispose, or the finalizer after an
          // explicit Dispose, does not delete the vector again.
          swigCMemOwn = false;
          NativeBindings.delete_Brimeto360CheckIdModeVector(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public Brimeto360CheckIdModeProxy this[int index]  {
    get { return getitem(index); }
  }

  public int Count {
    get { return (int)GetSize(); }
  }


    System.Collections.Generic.IEnumerator<Brimeto360CheckIdModeProxy> IEnumerable<Brimeto360CheckIdModeProxy>.GetEnumerator()
    {
        return new Brimeto360CheckIdModeVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return new Brimeto360CheckIdModeVectorEnumerator(this);
    }

    public Brimeto360CheckIdModeVectorEnumerator GetEnumerator()
    {
        return new Brimeto360CheckIdModeVectorEnumerator(this);
    }

    public sealed class Brimeto360CheckIdModeVectorEnumerator : IEnumerator<Brimeto360CheckIdModeProxy>
    {
        /// <summary>
        /// -1 means before the first item; MoveNext advances it, and Reset or Dispose sets it back.
        /// </summary>
        private int position = -1;
        private Brimeto360CheckIdModeVector collection;
        private object curObject;

        public Brimeto360CheckIdModeVectorEnumerator(Brimeto360CheckIdModeVector collection)
        {
            this.collection = collection;
        }

        public Brimeto360CheckIdModeProxy Current
        {
            get
            {
                if (position == -1)
                {
                    throw new InvalidOperationException("Enumeration not started.");
                }
                // Count is fetched again here, so this throws only if the native size has dropped
                // below position + 1. Once MoveNext has returned false, position stays on the last
                // index and the cached item is still returned.
                if (position > collection.Count - 1)
                {
                    throw new InvalidOperationException("Enumeration finished.");
                }
                return (Brimeto360CheckIdModeProxy)curObject;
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
            // With Count 2, the first two calls move to positions 0 and 1 and return true. The
            // third call finds 1 + 1 < 2 false, returns false and leaves position at 1. With Count
            // 0, the first call returns false.
            bool moveOkay = (position + 1 < size) ? true : false;
            if (moveOkay)
            {
                position++;
                // The item is fetched once here and cached, so reading Current does not go back to
                // native code for the item.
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
    uint ret = NativeBindings.Brimeto360CheckIdModeVector_size(swigCPtr);
    // The native call reports failure through shared pending-exception state rather than by
    // throwing, so the error is raised on the managed side here.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public Brimeto360CheckIdModeProxy getitem(int index) {
    Brimeto360CheckIdModeProxy ret = (Brimeto360CheckIdModeProxy)NativeBindings.Brimeto360CheckIdModeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Creates a fresh native vector and owns it (true), so Dispose or the finalizer deletes it.
  /// </summary>
  public Brimeto360CheckIdModeVector() : this(NativeBindings.new_Brimeto360CheckIdModeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
