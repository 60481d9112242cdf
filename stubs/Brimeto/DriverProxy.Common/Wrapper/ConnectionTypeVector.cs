// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public class ConnectionTypeVector : global::System.IDisposable, global::System.Collections.Generic.IEnumerable<int> {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ConnectionTypeVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(ConnectionTypeVector obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ConnectionTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_ConnectionTypeVector(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public int Count {
    get {
      uint ret = BrimetoSsiCommonPINVOKE.ConnectionTypeVector_size(swigCPtr);
      if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
      return (int)ret;
    }
  }

  public int this[int index] {
    get {
      if (index < 0 || index >= Count)
        throw new global::System.ArgumentOutOfRangeException("index");
      int ret = BrimetoSsiCommonPINVOKE.ConnectionTypeVector_getitem(swigCPtr, index);
      if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public ConnectionTypeVectorEnumerator GetEnumerator() {
    return new ConnectionTypeVectorEnumerator(this);
  }

  global::System.Collections.Generic.IEnumerator<int> global::System.Collections.Generic.IEnumerable<int>.GetEnumerator() {
    return GetEnumerator();
  }

  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>Reads the vector's items in order; the count is taken when the enumeration starts.</summary>
  public sealed class ConnectionTypeVectorEnumerator : global::System.Collections.Generic.IEnumerator<int> {
    private readonly ConnectionTypeVector collection;
    private readonly int count;
    private int index = -1;

    public ConnectionTypeVectorEnumerator(ConnectionTypeVector collection) {
      this.collection = collection;
      count = collection.Count;
    }

    public int Current => collection[index];

    object global::System.Collections.IEnumerator.Current => Current;

    public bool MoveNext() => ++index < count;

    public void Reset() => index = -1;

    public void Dispose() {
    }
  }
}

}
