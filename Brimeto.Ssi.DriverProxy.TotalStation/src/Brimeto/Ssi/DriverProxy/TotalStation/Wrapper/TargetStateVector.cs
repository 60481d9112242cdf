/*
 * Presents a native vector of target state values to .NET code as an
 * IEnumerable<TargetStateProxy>, reading elements from native memory one at a time. The object
 * holds a HandleRef to the native vector plus an ownership flag; Dispose, called directly or from
 * the finalizer, deletes the native vector only when it is owned and leaves the handle zero. Reads
 * go through size and getitem, each of which checks NativeBindings.ExceptionState afterwards and
 * throws the pending native exception if one was recorded.
 */
using System;
using System.Runtime.InteropServices;


using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
public class TargetStateVector : IEnumerable<TargetStateProxy> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer; cMemoryOwn true hands responsibility for deleting it to this
  /// object.
  /// </summary>
  internal TargetStateVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(TargetStateVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TargetStateVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TargetStateVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public TargetStateProxy this[int index]  
    {
      // No range check is made on the .NET side; the index goes straight to getitem and the native
      // call.
      get => getitem(index);
    }

    public int Count 
    {
      get => (int)size();
    }

    IEnumerator<TargetStateProxy> IEnumerable<TargetStateProxy>.GetEnumerator() {
      return new TargetStateVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new TargetStateVectorEnumerator(this);
    }

    public TargetStateVectorEnumerator GetEnumerator() {
      return new TargetStateVectorEnumerator(this);
    }

    public sealed class TargetStateVectorEnumerator : System.Collections.Generic.IEnumerator<TargetStateProxy>, System.Collections.IEnumerator {
      private TargetStateVector collectionRef;
      private int currentIndex;
      /// <summary>
      /// Holds the element read by the last successful MoveNext, so Current returns it without
      /// calling into native code.
      /// </summary>
      private object currentObject;

      public TargetStateVectorEnumerator(TargetStateVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public TargetStateProxy Current {
        get {
          if(currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          if(currentIndex > collectionRef.Count - 1)
            throw new InvalidOperationException("Enumeration finished.");
          return (TargetStateProxy)currentObject;
        }
      }

      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      public bool MoveNext() {
        int size = collectionRef.Count;
        // Because the index never drops below -1, currentIndex+1 < size already implies size > 0;
        // the second test changes no result.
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

    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

    public uint size() {
      uint ret = NativeBindings.TargetStateVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public TargetStateProxy getitem(int index) {
      int ret = NativeBindings.TargetStateVector_getitem(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return (TargetStateProxy)ret;
    }

  /// <summary>
  /// Allocates an empty native vector owned by this object; a pending native exception aborts
  /// construction.
  /// </summary>
  public TargetStateVector() : this(NativeBindings.new_TargetStateVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
