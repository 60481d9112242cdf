/*
 * Wraps a native vector of panoramic capture parameters and exposes it as a read-only collection
 * with an indexer and enumeration. Count and the indexer each call into native code, and every
 * element comes back as a new non-owning proxy, so disposing an element does not delete it. The
 * nested enumerator walks indices from zero to Count minus one, rereading Count on each step and
 * fetching each element through the indexer. Dispose deletes the native vector only when this
 * wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {

  /// <summary>
  /// This is a wrapper for a vector of IPanoramicCaptureParameterProxy interface pointers.
  /// </summary>
  public class IPanoramicCaptureParameterVector : global::System.Collections.Generic.IEnumerable<IPanoramicCaptureParameterProxy>, global::System.Collections.IEnumerable {
    private HandleRef swigCPtr;
    protected bool swigCMemOwn;

    internal IPanoramicCaptureParameterVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(IPanoramicCaptureParameterVector obj) {
      return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) :
      obj.swigCPtr;
    }

    ~IPanoramicCaptureParameterVector() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        if (swigCPtr.Handle != global::System.IntPtr.Zero && swigCMemOwn) {
          swigCMemOwn = false;
          VisionNative.CSharp_delete_IPanoramicCaptureParameterVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
        global::System.GC.SuppressFinalize(this);
      }
    }

    public IPanoramicCaptureParameterProxy this[int index]
    {
      get
      {
        // Each access creates a new proxy, so reading the same index twice gives two objects that
        // compare equal by address.
        return getitem(index);
      }
    }

    /// <summary>
    /// Convenience method to ease syntax.
    /// </summary>
    /// <returns>Returns the number of elements in the vector.</returns>
    public int Count {
      get {
        // Each read makes a native size call and narrows the unsigned result to int.
        return (int) size();
      }
    }

    #region IEnumerable<IPanoramicCaptureParameterProxy>

    IEnumerator<IPanoramicCaptureParameterProxy> IEnumerable<IPanoramicCaptureParameterProxy>.GetEnumerator()
    {
      return new  IPanoramicCaptureParameterVectorEnumerator(this);
    }

    #endregion
    #region IEnumerable

    IEnumerator IEnumerable.GetEnumerator()
    {
      return new IPanoramicCaptureParameterVectorEnumerator(this);
    }

    /// <summary>
    /// The public method lets foreach use the concrete enumerator type directly instead of the
    /// interface.
    /// </summary>
    public IPanoramicCaptureParameterVectorEnumerator GetEnumerator()
    {
      return new IPanoramicCaptureParameterVectorEnumerator(this);
    }

    #endregion

    public sealed class IPanoramicCaptureParameterVectorEnumerator : global::System.Collections.Generic.IEnumerator<IPanoramicCaptureParameterProxy>, global::System.IDisposable, global::System.Collections.IEnumerator
    {
      private IPanoramicCaptureParameterVector collection;
      /// <summary>
      /// -1 means before the first element; MoveNext advances it, and Reset and Dispose return it
      /// to -1.
      /// </summary>
      private int currentIndex;
      /// <summary>
      /// Caches the element fetched by MoveNext, so Current makes no native call.
      /// </summary>
      private object currentObject;

      public IPanoramicCaptureParameterVectorEnumerator(IPanoramicCaptureParameterVector collection)
      {
        this.collection = collection;
        Reset();
      }

      #region IEnumerator<IPanoramicCaptureParameterProxy>
      public IPanoramicCaptureParameterProxy Current
      {
        get
        {
          if (currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          // This fires only when the vector has shrunk below the current index; after a normal end
          // the index stays on the last element, so Current still returns that element.
          if (currentIndex > collection.Count - 1)
            throw new InvalidOperationException("Enumeration finished.");
          return (IPanoramicCaptureParameterProxy)currentObject;
        }
      }
      #endregion

      #region IEnumerator
      object global::System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      public bool MoveNext()
      {
        int size = collection.Count;
        // Example: with Count 3 and currentIndex 2, 3 < 3 is false, so MoveNext returns false and
        // leaves the index unchanged.
        bool moveOkay = (currentIndex+1 < size);
      if (moveOkay) {
        currentIndex++;
        currentObject = collection[currentIndex];
      }
      return moveOkay;
    }

    public void Reset()
    {
      currentIndex = -1;
      currentObject = null;
    }

    public void Dispose()
    {
      currentIndex = -1;
      currentObject = null;
    }
    #endregion
  }

  /// <summary>
  /// Gets the number of elements in the vector.
  /// </summary>
  /// <returns></returns>
  public uint size() {
    uint res = VisionNative.CSharp_IPanoramicCaptureParameterVector_size(swigCPtr);
    // A native error is recorded as pending and rethrown here after the call returns.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return res;
  }

  public IPanoramicCaptureParameterProxy getitem(int index) {
    global::System.IntPtr cPtr = VisionNative.CSharp_IPanoramicCaptureParameterVector_getitem(swigCPtr, index);
    // A zero pointer becomes null; otherwise the proxy is created with ownership false, so
    // disposing it does not delete the native element.
    IPanoramicCaptureParameterProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new IPanoramicCaptureParameterProxy(cPtr, false);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Calls the constructor of the vector.
  /// </summary>
  public IPanoramicCaptureParameterVector() : this(VisionNative.CSharp_new_IPanoramicCaptureParameterVector(), true) {
    // The native vector created above is owned by this wrapper; any native failure is rethrown
    // here.
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }
}
}
