/*
 * Wraps a native vector of 3D point objects as a C# sequence that supports Count, an indexer and
 * foreach. Size and element reads each cross to the native vector and are followed by a check that
 * rethrows any exception left pending there. Elements come back as non-owning I3DPointProxy
 * wrappers around native pointers, so disposing an element wrapper never frees the point. The
 * nested enumerator walks indexes upward from -1 and re-reads Count on each MoveNext. The vector
 * itself is freed by Dispose or the finalizer only while this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class I3DPointVectorSCANNER : System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy>
 {
  private HandleRef swigCPtr;
  /// <summary>
  /// Set from the constructor argument; the public constructor passes true, while wrappers built
  /// from an existing pointer may not own it.
  /// </summary>
  protected bool swigCMemOwn;

  internal I3DPointVectorSCANNER(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(I3DPointVectorSCANNER obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~I3DPointVectorSCANNER() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerPInvoke.CSharpDeleteI3DPointVectorSCANNER(swigCPtr);
      }
      // Zeroing the handle even when the vector is not owned makes any later Dispose call do
      // nothing.
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  public Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy this[int index]  {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      // Each read calls size(), so the result reflects the native vector at that moment.
      return (int)size();
    }
  }

  System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy> System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy>.GetEnumerator() {
    return new I3DPointVectorSCANNEREnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new I3DPointVectorSCANNEREnumerator(this);
  }

  public I3DPointVectorSCANNEREnumerator GetEnumerator() {
    return new I3DPointVectorSCANNEREnumerator(this);
  }

  // Type-safe enumerator
  public sealed class I3DPointVectorSCANNEREnumerator : System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy>, System.IDisposable {
    private I3DPointVectorSCANNER collectionRef;
    private int currentIndex;
    private object currentObject;

    public I3DPointVectorSCANNEREnumerator(I3DPointVectorSCANNER collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        // Reached only if the vector shrank after the last MoveNext, since MoveNext never moves
        // the index past Count - 1.
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy)currentObject;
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
      bool moveOkay = (currentIndex+1 < size);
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
    /// Returns the enumerator to its before-start state; the reference to the collection is kept.
    /// </summary>
    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

  public uint size() {
    uint ret = ScannerPInvoke.CSharpI3DPointVectorSCANNERSize(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy getitem(int index) {
	IntPtr cPtr = ScannerPInvoke.CSharpI3DPointVectorSCANNERGetitem(swigCPtr, index);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    // A zero native pointer yields null; otherwise the wrapper is built with ownership false, so
    // the element is never freed through it.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy(cPtr, false);
    return ret;
  }

  public I3DPointVectorSCANNER() : this(ScannerPInvoke.CSharpNewI3DPointVectorSCANNER(), true) {
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }
}

}
