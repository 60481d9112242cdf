// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Read-only view of a native int vector, with a Count, a range-checked indexer and an enumerator;
/// it has no public constructor, so instances come only from this assembly's own code with a native
/// pointer.
/// </summary>
public class IntVector : global::System.IDisposable, global::System.Collections.Generic.IEnumerable<int> {
  /// <summary>
  /// Handle to the native vector; zeroed by Dispose, after which Count and the indexer pass a null
  /// pointer to native code.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native vector; protected so derived wrappers can read
  /// and clear it in their own Dispose.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Ownership is fixed by whoever creates the wrapper: true for a vector handed over to this
  /// wrapper, false for one that stays owned elsewhere.
  /// </summary>
  internal IntVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle, giving native calls a null vector pointer.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(IntVector obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Lower-case spelling of GetCPtr with the same result.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(IntVector obj) {
    return GetCPtr(obj);
  }

  /// <summary>
  /// Frees an owned native vector that was never disposed, through the same once-only Dispose path.
  /// </summary>
  ~IntVector() {
    Dispose();
  }

  /// <summary>
  /// Virtual so a derived wrapper can extend release; this class has no base to call, so the method
  /// ends after suppressing finalization.
  /// </summary>
  public virtual void Dispose() {
    // The lock stops a Dispose on one thread and the finalizer from both passing the handle check
    // and deleting twice.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // A non-owning view drops its pointer without deleting the vector it looks at.
        if (swigCMemOwn) {
          // The flag goes false before delete_IntVector so a repeated Dispose can never reach the
          // delete again.
          swigCMemOwn = false;
          NativeBindings.delete_IntVector(swigCPtr);
        }
        // With the handle zeroed the wrapper counts as released, and a later Dispose skips
        // straight to SuppressFinalize.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Nothing remains for the finalizer once the release above has run.
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Asks native code for the size on every read; nothing is cached, so the value follows changes
  /// made to the vector natively.
  /// </summary>
  public int Count {
    get {
      // The size arrives as uint and is checked for a pending native error before use.
      uint ret = NativeBindings.IntVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      // The cast is unchecked by default, so 3u becomes 3, while a size above int.MaxValue would
      // come out negative.
      return (int)ret;
    }
  }

  /// <summary>
  /// Read-only indexer; each read costs two native calls, one through Count for the range check and
  /// one for the item itself.
  /// </summary>
  public int this[int index] {
    get {
      // Rejects the position before native code sees it: with Count 3, indexes 0 to 2 pass, while
      // -1 or 3 throw ArgumentOutOfRangeException naming "index".
      if (index < 0 || index >= Count)
        throw new global::System.ArgumentOutOfRangeException("index");
      // Reached only with a position already checked against the current size.
      int ret = NativeBindings.IntVector_getitem(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }
  }

  /// <summary>
  /// Returns the concrete enumerator so foreach binds to it directly, without going through the
  /// interface; each call starts a fresh pass.
  /// </summary>
  public IntVectorEnumerator GetEnumerator() {
    return new IntVectorEnumerator(this);
  }

  /// <summary>
  /// The generic interface hands back the same enumerator, so LINQ and foreach over
  /// IEnumerable&lt;int&gt; behave alike.
  /// </summary>
  global::System.Collections.Generic.IEnumerator<int> global::System.Collections.Generic.IEnumerable<int>.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>
  /// The non-generic interface also uses the typed enumerator; Current is then boxed through the
  /// object property.
  /// </summary>
  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>Reads the vector's items in order; the count is taken when the enumeration starts.</summary>
  public sealed class IntVectorEnumerator : global::System.Collections.Generic.IEnumerator<int> {
    /// <summary>
    /// The vector being read; the enumerator does not own it and never disposes it.
    /// </summary>
    private readonly IntVector collection;
    /// <summary>
    /// Size taken once at construction, so MoveNext stops at the starting size even if the native
    /// vector grows later.
    /// </summary>
    private readonly int count;
    /// <summary>
    /// -1 means "before the first item", which is where Reset also puts it.
    /// </summary>
    private int index = -1;

    /// <summary>
    /// Makes one native size call up front and none in MoveNext.
    /// </summary>
    public IntVectorEnumerator(IntVector collection) {
      this.collection = collection;
      // Snapshot of Count; with 3 items MoveNext returns true three times and then false.
      count = collection.Count;
    }

    /// <summary>
    /// Goes through the range-checked indexer, so reading Current before MoveNext (index -1), after
    /// the end (index equal to count), or after the vector shrank below index throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int Current => collection[index];

    /// <summary>
    /// Boxes the int for non-generic callers.
    /// </summary>
    object global::System.Collections.IEnumerator.Current => Current;

    /// <summary>
    /// Increments first and compares after: with count 3, the index moves to 0, 1 and 2 returning
    /// true, then to 3 returning false.
    /// </summary>
    public bool MoveNext() => ++index < count;

    /// <summary>
    /// Returns to the start without asking native code for a new size, so the first snapshot still
    /// bounds the next pass.
    /// </summary>
    public void Reset() => index = -1;

    /// <summary>
    /// Holds no resources of its own; the vector's lifetime is managed by its own Dispose.
    /// </summary>
    public void Dispose() {
    }
  }
}

}
