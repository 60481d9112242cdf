// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Wraps a native vector of turn-to-feature items behind a handle. Every native call is followed by
/// a check of NativeBindings.ExceptionState, so a native failure surfaces here as a thrown
/// exception.
/// </summary>
public class TurnToFeatureVector : global::System.IDisposable, global::System.Collections.Generic.IEnumerable<ITurnToFeatureProxy> {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native vector. Instances built with false only borrow the
  /// pointer.
  /// </summary>
  protected bool swigCMemOwn;

  internal TurnToFeatureVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(TurnToFeatureVector obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of
    // failing on a null reference.
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(TurnToFeatureVector obj) {
    return GetCPtr(obj);
  }

  ~TurnToFeatureVector() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock keeps Dispose and the finalizer from deleting the native vector twice. Clearing
    // swigCMemOwn before the delete and zeroing the handle afterwards make any later call a no-op.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_TurnToFeatureVector(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  public TurnToFeatureVector() : this(NativeBindings.new_TurnToFeatureVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void Add(ITurnToFeatureProxy item) {
    NativeBindings.TurnToFeatureVector_Add(swigCPtr, ITurnToFeatureProxy.GetCPtr(item));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public int Count {
    get {
      uint ret = NativeBindings.TurnToFeatureVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      // The native size is unsigned and is narrowed to int here.
      return (int)ret;
    }
  }

  public ITurnToFeatureProxy this[int index] {
    get {
      // Bounds are checked before the native call, and each check reads Count, which is itself a
      // native call.
      if (index < 0 || index >= Count)
        throw new global::System.ArgumentOutOfRangeException("index");
      // The item is created with ownership false, so disposing it never frees the element held
      // inside the vector.
      ITurnToFeatureProxy ret = new ITurnToFeatureProxy(NativeBindings.TurnToFeatureVector_getitem(swigCPtr, index), false);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }
  }

  /// <summary>
  /// Returns the concrete enumerator type, and both interface versions forward to it.
  /// </summary>
  public TurnToFeatureVectorEnumerator GetEnumerator() {
    return new TurnToFeatureVectorEnumerator(this);
  }

  global::System.Collections.Generic.IEnumerator<ITurnToFeatureProxy> global::System.Collections.Generic.IEnumerable<ITurnToFeatureProxy>.GetEnumerator() {
    return GetEnumerator();
  }

  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>Reads the vector's items in order; the count is taken when the enumeration starts.</summary>
  public sealed class TurnToFeatureVectorEnumerator : global::System.Collections.Generic.IEnumerator<ITurnToFeatureProxy> {
    private readonly TurnToFeatureVector collection;
    private readonly int count;
    private int index = -1;

    public TurnToFeatureVectorEnumerator(TurnToFeatureVector collection) {
      this.collection = collection;
      // The count is taken once. With count 3, MoveNext returns true for indexes 0, 1 and 2 and
      // false at 3, so items added during enumeration are not visited.
      count = collection.Count;
    }

    /// <summary>
    /// Each read goes through the indexer and builds a new non-owning proxy. At index -1 or at
    /// count, it throws ArgumentOutOfRangeException.
    /// </summary>
    public ITurnToFeatureProxy Current => collection[index];

    object global::System.Collections.IEnumerator.Current => Current;

    public bool MoveNext() => ++index < count;

    public void Reset() => index = -1;

    /// <summary>
    /// Nothing is released here because the enumerator holds no native handle of its own.
    /// </summary>
    public void Dispose() {
    }
  }
}

}
