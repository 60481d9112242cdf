// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public class ICalibrationParameterVector : global::System.IDisposable, global::System.Collections.Generic.IEnumerable<ICalibrationParameterProxy> {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ICalibrationParameterVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(ICalibrationParameterVector obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICalibrationParameterVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_ICalibrationParameterVector(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public ICalibrationParameterVector() : this(BrimetoSsiCommonPINVOKE.new_ICalibrationParameterVector(), true) {
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(ICalibrationParameterProxy item) {
    BrimetoSsiCommonPINVOKE.ICalibrationParameterVector_Add(swigCPtr, ICalibrationParameterProxy.getCPtr(item));
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
  }

  public int Count {
    get {
      uint ret = BrimetoSsiCommonPINVOKE.ICalibrationParameterVector_size(swigCPtr);
      if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
      return (int)ret;
    }
  }

  public ICalibrationParameterProxy this[int index] {
    get {
      if (index < 0 || index >= Count)
        throw new global::System.ArgumentOutOfRangeException("index");
      ICalibrationParameterProxy ret = new ICalibrationParameterProxy(BrimetoSsiCommonPINVOKE.ICalibrationParameterVector_getitem(swigCPtr, index), false);
      if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public ICalibrationParameterVectorEnumerator GetEnumerator() {
    return new ICalibrationParameterVectorEnumerator(this);
  }

  global::System.Collections.Generic.IEnumerator<ICalibrationParameterProxy> global::System.Collections.Generic.IEnumerable<ICalibrationParameterProxy>.GetEnumerator() {
    return GetEnumerator();
  }

  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>Reads the vector's items in order; the count is taken when the enumeration starts.</summary>
  public sealed class ICalibrationParameterVectorEnumerator : global::System.Collections.Generic.IEnumerator<ICalibrationParameterProxy> {
    private readonly ICalibrationParameterVector collection;
    private readonly int count;
    private int index = -1;

    public ICalibrationParameterVectorEnumerator(ICalibrationParameterVector collection) {
      this.collection = collection;
      count = collection.Count;
    }

    public ICalibrationParameterProxy Current => collection[index];

    object global::System.Collections.IEnumerator.Current => Current;

    public bool MoveNext() => ++index < count;

    public void Reset() => index = -1;

    public void Dispose() {
    }
  }
}

}
