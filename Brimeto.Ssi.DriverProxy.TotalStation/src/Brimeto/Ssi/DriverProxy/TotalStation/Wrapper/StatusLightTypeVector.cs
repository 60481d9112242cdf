/*
 * Exposes a native vector of status light values to .NET as a read-only enumerable, holding the
 * native pointer in a HandleRef and deleting it through Dispose or the finalizer only when this
 * object owns it. Count and the indexer go through size and getitem, which query the native side
 * and then rethrow any exception it left pending in NativeBindings.ExceptionState. The nested
 * enumerator reads Count again on every MoveNext and fetches each element by index, so it reads
 * the live native contents rather than a snapshot.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class StatusLightTypeVector : IEnumerable<StatusLightTypeProxy> 
 {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this object must delete the native vector; Dispose clears it before deleting, so a
  /// second call cannot free the memory twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal StatusLightTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(StatusLightTypeVector obj) {
    // A null vector maps to a zero handle, so native calls receive a null pointer instead of
    // failing on a .NET null reference.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }


  ~StatusLightTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_StatusLightTypeVector(swigCPtr);
        }
        // Zeroing the handle makes later Dispose calls skip the native work, including for vectors
        // that never owned their memory.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    public StatusLightTypeProxy this[int index]  
    {
      get => getitem(index);
    }

    public int Count 
    {
      get => (int)size();
    }

    IEnumerator<StatusLightTypeProxy> IEnumerable<StatusLightTypeProxy>.GetEnumerator() {
      return new StatusLightTypeVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return new StatusLightTypeVectorEnumerator(this);
    }

    public StatusLightTypeVectorEnumerator GetEnumerator() {
      return new StatusLightTypeVectorEnumerator(this);
    }

    public sealed class StatusLightTypeVectorEnumerator : System.Collections.Generic.IEnumerator<StatusLightTypeProxy>, System.Collections.IEnumerator {
      private StatusLightTypeVector collectionRef;
      private int currentIndex;
      private object currentObject;

      public StatusLightTypeVectorEnumerator(StatusLightTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public StatusLightTypeProxy Current {
        get {
          if(currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          if(currentIndex > collectionRef.Count - 1)
            throw new InvalidOperationException("Enumeration finished.");
          return (StatusLightTypeProxy)currentObject;
        }
      }

      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      public bool MoveNext() {
        int size = collectionRef.Count;
        // Starting from index -1 with a size of 3, MoveNext succeeds three times (indexes 0, 1,
        // 2), and the fourth call returns false without moving; an empty vector returns false at
        // once.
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
      uint ret = NativeBindings.StatusLightTypeVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public StatusLightTypeProxy getitem(int index) {
      int ret = NativeBindings.StatusLightTypeVector_getitem(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      // The native call hands back the element as an int, which is cast directly to
      // StatusLightTypeProxy.
      return (StatusLightTypeProxy)ret;
    }

  /// <summary>
  /// Creates an empty native vector owned by this object, so Dispose or the finalizer will delete
  /// it.
  /// </summary>
  public StatusLightTypeVector() : this(NativeBindings.new_StatusLightTypeVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
