// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class TurnToParameterTypeVector : global::System.IDisposable, global::System.Collections.Generic.IEnumerable<TurnToParameterTypeProxy> {
  /// <summary>
  /// The HandleRef keeps this wrapper alive until each native call returns. Dispose sets it to a
  /// zero handle, and native calls made after that receive a null pointer.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native vector. It is cleared before the delete, so a
  /// finalizer run after an explicit Dispose deletes nothing.
  /// </summary>
  protected bool swigCMemOwn;

  internal TurnToParameterTypeVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(TurnToParameterTypeVector obj) {
    // A null wrapper maps to a zero handle, so native code receives a null pointer rather than a
    // NullReferenceException being thrown here.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(TurnToParameterTypeVector obj) {
    return GetCPtr(obj);
  }

  ~TurnToParameterTypeVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock serialises concurrent Dispose calls. SuppressFinalize runs whether or not there was
    // a pointer to release.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TurnToParameterTypeVector(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public int Count {
    get {
      uint ret = NativeBindings.TurnToParameterTypeVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return (int)ret;
    }
  }

  public TurnToParameterTypeProxy this[int index] {
    get {
      // Every index access first calls Count natively. With a Count of 3, index 3 throws here
      // before getitem is ever called.
      if (index < 0 || index >= Count)
        throw new global::System.ArgumentOutOfRangeException("index");
      TurnToParameterTypeProxy ret = (TurnToParameterTypeProxy)NativeBindings.TurnToParameterTypeVector_getitem(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }
  }

  /// <summary>
  /// foreach binds to this public method, so it gets the concrete enumerator type and not the
  /// interface.
  /// </summary>
  public TurnToParameterTypeVectorEnumerator GetEnumerator() {
    return new TurnToParameterTypeVectorEnumerator(this);
  }

  global::System.Collections.Generic.IEnumerator<TurnToParameterTypeProxy> global::System.Collections.Generic.IEnumerable<TurnToParameterTypeProxy>.GetEnumerator() {
    return GetEnumerator();
  }

  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>Reads the vector's items in order; the count is taken when the enumeration starts.</summary>
  public sealed class TurnToParameterTypeVectorEnumerator : global::System.Collections.Generic.IEnumerator<TurnToParameterTypeProxy> {
    private readonly TurnToParameterTypeVector collection;
    private readonly int count;
    private int index = -1;

    public TurnToParameterTypeVectorEnumerator(TurnToParameterTypeVector collection) {
      this.collection = collection;
      // The count is read once here. Items are still read live through the indexer, which checks
      // the bounds again and throws if the vector has shrunk.
      count = collection.Count;
    }

    /// <summary>
    /// Read before the first MoveNext, index is -1, so the indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public TurnToParameterTypeProxy Current => collection[index];

    object global::System.Collections.IEnumerator.Current => Current;

    /// <summary>
    /// With a count of 2, MoveNext returns true (index 0), true (index 1), then false (index 2).
    /// Each later call keeps incrementing the index and stays false.
    /// </summary>
    public bool MoveNext() => ++index < count;

    public void Reset() => index = -1;

    /// <summary>
    /// Nothing is released here: the enumerator does not own the vector it reads.
    /// </summary>
    public void Dispose() {
    }
  }
}

}
