// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Native vector of measurement parameters that can be created, filled with Add, and read back by
/// index or foreach; its handle is what MeasurementSettingsProxy passes to native code when
/// settings are built.
/// </summary>
public class MeasurementParameterVector : global::System.IDisposable, global::System.Collections.Generic.IEnumerable<IMeasurementParameterProxy> {
  /// <summary>
  /// Handle to the native vector, zeroed by Dispose; a later Add or read would then pass a null
  /// pointer.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True for vectors made by the public constructor, which this wrapper must delete; false for
  /// wrappers around vectors owned elsewhere.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Internal path for wrapping a native pointer whose ownership the creating code decides; the
  /// public constructor chains through it with true.
  /// </summary>
  internal MeasurementParameterVector(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null maps to a zero handle, so new_MeasurementSettingsProxy can be given a null parameter
  /// vector.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(MeasurementParameterVector obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Same handle as GetCPtr under the lower-case name.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(MeasurementParameterVector obj) {
    return GetCPtr(obj);
  }

  /// <summary>
  /// Frees an owned vector left undisposed, through the once-only Dispose.
  /// </summary>
  ~MeasurementParameterVector() {
    Dispose();
  }

  /// <summary>
  /// Virtual with no base call, since this class derives only from IDisposable.
  /// </summary>
  public virtual void Dispose() {
    // Serializes explicit Dispose with finalization so the delete happens at most once.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // Only vectors this wrapper created or was given ownership of are deleted; item wrappers
        // made by the indexer never own anything.
        if (swigCMemOwn) {
          // The flag is reset before the native delete so that a failure there cannot lead to a
          // second attempt.
          swigCMemOwn = false;
          NativeBindings.delete_MeasurementParameterVector(swigCPtr);
        }
        // Marks the wrapper released so repeated Dispose calls do nothing native.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Finalization is no longer needed after release.
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Creates an empty native vector and wraps it as owned; the pending-error check runs after the
  /// chained constructor, so a failed create throws only once the wrapper already exists.
  /// </summary>
  public MeasurementParameterVector() : this(NativeBindings.new_MeasurementParameterVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Appends the native parameter behind item; a null item passes a zero handle, and what native
  /// code does with that is decided there.
  /// </summary>
  public void Add(IMeasurementParameterProxy item) {
    // Passes the item's handle, so the item wrapper stays alive for this call; whether the vector
    // holds its own copy afterwards is decided natively.
    NativeBindings.MeasurementParameterVector_Add(swigCPtr, IMeasurementParameterProxy.getCPtr(item));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Queried from native code on every read, never cached.
  /// </summary>
  public int Count {
    get {
      // The size comes back as uint and is checked for a pending native error before the cast.
      uint ret = NativeBindings.MeasurementParameterVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      // Unchecked cast, so any size up to int.MaxValue keeps its value.
      return (int)ret;
    }
  }

  /// <summary>
  /// Each read makes two native calls, one for Count and one for the item, and returns a new
  /// wrapper object every time.
  /// </summary>
  public IMeasurementParameterProxy this[int index] {
    get {
      // With 2 parameters, indexes 0 and 1 pass; -1 and 2 throw before any item is fetched.
      if (index < 0 || index >= Count)
        throw new global::System.ArgumentOutOfRangeException("index");
      // The item wrapper is built with ownership false, so disposing or finalizing it never
      // deletes the parameter; it refers to memory the vector controls and is meant to be used
      // only while the vector is alive.
      IMeasurementParameterProxy ret = new IMeasurementParameterProxy(NativeBindings.MeasurementParameterVector_getitem(swigCPtr, index), false);
      // Checked after the item wrapper is built; if an error is pending, that non-owning wrapper
      // is simply dropped, which frees nothing.
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }
  }

  /// <summary>
  /// Concrete enumerator for foreach; each call starts from the beginning with a fresh size
  /// snapshot.
  /// </summary>
  public MeasurementParameterVectorEnumerator GetEnumerator() {
    return new MeasurementParameterVectorEnumerator(this);
  }

  /// <summary>
  /// The generic interface forwards to the typed enumerator so every route yields the same items.
  /// </summary>
  global::System.Collections.Generic.IEnumerator<IMeasurementParameterProxy> global::System.Collections.Generic.IEnumerable<IMeasurementParameterProxy>.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>
  /// The non-generic interface also gets the typed enumerator.
  /// </summary>
  global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
    return GetEnumerator();
  }

  /// <summary>Reads the vector's items in order; the count is taken when the enumeration starts.</summary>
  public sealed class MeasurementParameterVectorEnumerator : global::System.Collections.Generic.IEnumerator<IMeasurementParameterProxy> {
    /// <summary>
    /// The vector being walked; the enumerator neither owns nor disposes it.
    /// </summary>
    private readonly MeasurementParameterVector collection;
    /// <summary>
    /// Size captured once at construction so MoveNext needs no native call.
    /// </summary>
    private readonly int count;
    /// <summary>
    /// Starts before the first item; Reset goes back here.
    /// </summary>
    private int index = -1;

    /// <summary>
    /// One native size call here, none while stepping.
    /// </summary>
    public MeasurementParameterVectorEnumerator(MeasurementParameterVector collection) {
      this.collection = collection;
      // With 4 parameters MoveNext returns true for indexes 0 to 3 and false at 4.
      count = collection.Count;
    }

    /// <summary>
    /// Each read of Current builds a new non-owning wrapper through the indexer, so reading Current
    /// twice gives two wrapper objects for one native item.
    /// </summary>
    public IMeasurementParameterProxy Current => collection[index];

    /// <summary>
    /// Object-typed Current for non-generic callers, returning the same wrapper kind.
    /// </summary>
    object global::System.Collections.IEnumerator.Current => Current;

    /// <summary>
    /// Pre-increment then compare; a count of 0 makes the first call return false.
    /// </summary>
    public bool MoveNext() => ++index < count;

    /// <summary>
    /// Restarts without refreshing the size snapshot.
    /// </summary>
    public void Reset() => index = -1;

    /// <summary>
    /// Nothing to release: item wrappers own nothing and the vector is disposed by its holder.
    /// </summary>
    public void Dispose() {
    }
  }
}

}
