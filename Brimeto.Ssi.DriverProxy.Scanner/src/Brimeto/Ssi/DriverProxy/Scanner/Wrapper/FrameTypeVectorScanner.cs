/*
 * Presents a native vector of frame types as a read-only C# sequence that supports indexing and
 * foreach. Count and the indexer call across to the native vector on every use. Every native call
 * is followed by a check that rethrows any exception the native side left pending. Enumeration
 * uses a nested enumerator that keeps a reference to the wrapper and re-reads Count on each step,
 * so it sees the vector's current length. Dispose frees the native vector only when this wrapper
 * owns it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {

public class FrameTypeVectorScanner : System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy>
 {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native vector; Dispose clears it so the delete happens
  /// only once.
  /// </summary>
  protected bool swigCMemOwn;

  internal FrameTypeVectorScanner(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef GetCPtr(FrameTypeVectorScanner obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FrameTypeVectorScanner() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        ScannerPInvoke.CSharpDeleteFrameTypeVectorScanner(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// There is no bounds check here; getitem forwards the index straight to the native side.
  /// </summary>
  public Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy this[int index]  {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy> System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy>.GetEnumerator() {
    return new FrameTypeVectorScannerEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new FrameTypeVectorScannerEnumerator(this);
  }

  public FrameTypeVectorScannerEnumerator GetEnumerator() {
    return new FrameTypeVectorScannerEnumerator(this);
  }

  // Type-safe enumerator
  public sealed class FrameTypeVectorScannerEnumerator : System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy>, System.IDisposable {
    private FrameTypeVectorScanner collectionRef;
    private int currentIndex;
    private object currentObject;

    public FrameTypeVectorScannerEnumerator(FrameTypeVectorScanner collection) {
      collectionRef = collection;
      // -1 marks the position before the first element, and both MoveNext and Current rely on it.
      currentIndex = -1;
      currentObject = null;
    }

    // Type-safe iterator Current
    public Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > collectionRef.Count - 1)
          throw new InvalidOperationException("Enumeration finished.");
        return (Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy)currentObject;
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
      // With a Count of 2, successive calls move the index to 0, then to 1, then return false and
      // leave it at 1.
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
    public void Dispose() {
      currentIndex = -1;
      currentObject = null;
    }
  }

  public uint size() {
    uint ret = ScannerPInvoke.CSharpFrameTypeVectorScannerSize(swigCPtr);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    return ret;
  }

  public Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy getitem(int index) {
	int cPtr = ScannerPInvoke.CSharpFrameTypeVectorScannerGetitem(swigCPtr, index);
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
    // The native call returns an int, which is converted to FrameTypeProxy by an explicit cast
    // rather than wrapped as a pointer.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy ret = (Brimeto.Ssi.DriverProxy.Common.Wrapper.FrameTypeProxy)cPtr;
    return ret;
  }

  /// <summary>
  /// Creates a new native vector that this wrapper owns and deletes on Dispose or finalization.
  /// </summary>
  public FrameTypeVectorScanner() : this(ScannerPInvoke.CSharpNewFrameTypeVectorScanner(), true) {
    if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
  }
}

}
