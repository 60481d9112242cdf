/*
 * Wraps a native vector of button types, reached through a handle, and exposes it as a read-only
 * .NET sequence. Every read goes through size or getitem, which call into NativeBindings and then
 * rethrow any exception the native side left pending. The nested enumerator walks indices from 0
 * up to Count minus one and fetches each element as it moves. The native vector is deleted at most
 * once, by Dispose or the finalizer, and only when this wrapper owns it.
 */
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

public class ButtonTypeVector :  IEnumerable<ButtonTypeProxy>, IEnumerable {
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, this wrapper deletes the native vector on Dispose; wrappers built with false leave
  /// the native vector alone.
  /// </summary>
  protected bool swigCMemOwn;

  internal ButtonTypeVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // Passing this as the wrapper keeps the object reachable for the length of any native call
    // that receives the handle.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetHandle(ButtonTypeVector obj) {
    // A null wrapper maps to a zero handle, so callers can pass null straight through to native
    // code.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ButtonTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // Clearing the handle on the first pass makes later calls skip the delete, so disposing twice,
    // or disposing and then finalizing, frees the native vector once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ButtonTypeVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public uint size() {
    uint ret = NativeBindings.ButtonTypeVector_size(swigCPtr);
    // Native errors come back as a pending exception rather than a return code, so the check must
    // follow each call directly.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public ButtonTypeProxy getitem(int index) {
    int ret = NativeBindings.ButtonTypeVector_getitem(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    // The native element comes back as an int and is converted to ButtonTypeProxy here.
    return (ButtonTypeProxy)ret;
  }

  /// <summary>
  /// Passing true makes this wrapper the owner of the native vector it just created, so Dispose
  /// deletes it.
  /// </summary>
  public ButtonTypeVector() : this(NativeBindings.new_ButtonTypeVector_class_(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public ButtonTypeProxy this[int index] {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  IEnumerator<ButtonTypeProxy> IEnumerable<ButtonTypeProxy>.GetEnumerator() {
    return new ButtonTypeVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new ButtonTypeVectorEnumerator(this);
  }

  /// <summary>
  /// foreach binds to this public overload, which returns the concrete enumerator type rather than
  /// the interface.
  /// </summary>
  public ButtonTypeVectorEnumerator GetEnumerator() {
    return new ButtonTypeVectorEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class ButtonTypeVectorEnumerator : IEnumerator<ButtonTypeProxy>, System.Collections.IEnumerator {
    private ButtonTypeVector collectionRef;
    private int currentIndex;
    /// <summary>
    /// Holds the element fetched by the last successful MoveNext, so reading Current makes no
    /// native call.
    /// </summary>
    private object currentObject;

    public ButtonTypeVectorEnumerator(ButtonTypeVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public ButtonTypeProxy Current {
      get {
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        if (currentIndex > collectionRef.Count - 1)
          throw new System.InvalidOperationException("Enumeration finished.");

        return (ButtonTypeProxy)currentObject;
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
      // With Count 2, successive calls move the index from -1 to 0 to 1; on the third, 1+1 < 2
      // fails and false is returned with the index left on 1.
      bool moveOkay = (currentIndex+1 < size) && (size != 0);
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

}
}
