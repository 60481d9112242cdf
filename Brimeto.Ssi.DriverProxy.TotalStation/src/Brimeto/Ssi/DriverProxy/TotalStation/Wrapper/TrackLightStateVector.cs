/*
 * Gives managed code count, index and foreach access to the TrackLightStateProxy items of a native
 * vector reached by handle. A wrapper knows whether it owns the native vector; Dispose, called
 * explicitly or by the finalizer, deletes it only in that case and then zeroes the handle. After
 * every native call the code checks the shared NativeBindings.ExceptionState and throws any
 * pending error. The nested enumerator reads items by index through the indexer and calls Count on
 * each step.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Both Count and each indexed item come from native code at the moment they are read, with nothing
/// cached in the wrapper.
/// </summary>
public class TrackLightStateVector : IEnumerable<TrackLightStateProxy> 
                {
 private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True means Dispose owns and deletes the native vector; false leaves it to another owner.
  /// </summary>
  protected bool swigCMemOwn;

  internal TrackLightStateVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(TrackLightStateVector obj) {
    // Null maps to a zero handle that can be passed on to native code.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~TrackLightStateVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          // Clearing the flag first means a second Dispose, or the finalizer after an explicit
          // Dispose, does not delete the vector again.
          swigCMemOwn = false;
          NativeBindings.delete_TrackLightStateVector(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public TrackLightStateProxy this[int index]  {
    get { return getitem(index); }
  }

  public int Count {
    get { return (int)GetSize(); }
  }


    System.Collections.Generic.IEnumerator<TrackLightStateProxy> IEnumerable<TrackLightStateProxy>.GetEnumerator()
    {
        return new TrackLightStateVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return new TrackLightStateVectorEnumerator(this);
    }

    public TrackLightStateVectorEnumerator GetEnumerator()
    {
        return new TrackLightStateVectorEnumerator(this);
    }

    public sealed class TrackLightStateVectorEnumerator : IEnumerator<TrackLightStateProxy>
    {
        /// <summary>
        /// -1 stands for before the first item; Reset and Dispose restore it.
        /// </summary>
        private int position = -1;
        private TrackLightStateVector collection;
        private object curObject;

        public TrackLightStateVectorEnumerator(TrackLightStateVector collection)
        {
            this.collection = collection;
        }

        public TrackLightStateProxy Current
        {
            get
            {
                if (position == -1)
                {
                    throw new InvalidOperationException("Enumeration not started.");
                }
                // Count is read again here, so this throws only if the native size is now below
                // position + 1. After MoveNext returns false, position remains on the last index
                // and the cached last item is returned.
                if (position > collection.Count - 1)
                {
                    throw new InvalidOperationException("Enumeration finished.");
                }
                return (TrackLightStateProxy)curObject;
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
            // With Count 1, the first call moves to position 0 and returns true; the second finds
            // 0 + 1 < 1 false and returns false. With Count 0, the first call returns false.
            bool moveOkay = (position + 1 < size) ? true : false;
            if (moveOkay)
            {
                position++;
                // The item is cached at move time, so Current needs no native item call.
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
    uint ret = NativeBindings.TrackLightStateVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public TrackLightStateProxy getitem(int index) {
    TrackLightStateProxy ret = (TrackLightStateProxy)NativeBindings.TrackLightStateVector_getitem(swigCPtr, index);
    // Native errors are recorded as pending state and are thrown on the managed side here.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Creates a new native vector owned by this wrapper, so Dispose or the finalizer frees it.
  /// </summary>
  public TrackLightStateVector() : this(NativeBindings.new_TrackLightStateVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
