/*
 * Wraps a natively held vector of status light configuration proxies as a managed IList, so
 * callers can use the indexer, Count, foreach and the usual list methods. The wrapper holds only a
 * handle in swigCPtr and a flag in swigCMemOwn that says whether it must free the native vector.
 * Every operation passes that handle to a NativeBindings function, then checks
 * NativeBindings.ExceptionState and rethrows any pending exception, so native errors surface in
 * the managed method that caused them. Dispose releases the native vector once, and only when this
 * wrapper owns it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial class StatusLightConfigurationVector : IDisposable, IEnumerable, IList<IStatusLightConfigurationProxy>, ICollection<IStatusLightConfigurationProxy>, IEnumerable<IStatusLightConfigurationProxy> {
  /// <summary>
  /// Handle to the native vector. HandleRef keeps this wrapper reachable while a native call uses
  /// the handle. It becomes a zero handle after Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native vector. Dispose clears it before deleting, so
  /// the delete runs only once.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer, and cMemoryOwn decides whether Dispose deletes it. For
  /// example, GetRange and Repeat pass true for the vectors they return.
  /// </summary>
  internal StatusLightConfigurationVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets native calls accept a null vector: null maps to a zero handle instead of throwing.
  /// </summary>
  internal static HandleRef GetHandle(StatusLightConfigurationVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Covers wrappers that were never disposed explicitly by running the same Dispose logic.
  /// </summary>
  ~StatusLightConfigurationVector() {
    Dispose();
  }

  /// <summary>
  /// Repeated calls are harmless. The first call deletes an owned native vector and zeroes the
  /// handle, and later calls find the zero handle and only suppress finalization. A wrapper that
  /// does not own the vector just drops its handle and leaves the native vector alive.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_StatusLightConfigurationVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Starts from an empty owned vector and adds the items in order. Each item must be an
  /// IStatusLightConfigurationProxy, or the foreach cast throws InvalidCastException and the items
  /// already added stay in the vector.
  /// </summary>
  public StatusLightConfigurationVector(ICollection c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (IStatusLightConfigurationProxy element in c) {
      this.Add(element);
    }
  }

  public bool IsFixedSize {
    get {
      return false;
    }
  }

  public bool IsReadOnly {
    get {
      return false;
    }
  }

  /// <summary>
  /// Reads go through getitem and writes through setitem. Bounds checking happens on the native
  /// side, and its error is rethrown here.
  /// </summary>
  public IStatusLightConfigurationProxy this[int index] {
    get {
      return getitem(index);
    }   
    set {
      setitem(index, value);
    }
  }

  /// <summary>
  /// Setting a value below the current size throws. For example, with 5 elements, setting 3 throws,
  /// while setting 10 reserves room for 10. A negative value always throws because size is never
  /// below zero, so reserve only sees non-negative values.
  /// </summary>
  public int Capacity {
    get {
      return (int)capacity();
    }
    set {
      if (value < size())
        throw new ArgumentOutOfRangeException("Capacity");
      reserve((uint)value);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  public bool IsSynchronized {
    get {
      return false;
    }
  }

  public void CopyTo(IStatusLightConfigurationProxy[] array) {
    CopyTo(0, array, 0, this.Count);
  }

  public void CopyTo(IStatusLightConfigurationProxy[] array, int arrayIndex) {
    CopyTo(0, array, arrayIndex, this.Count);
  }

  /// <summary>
  /// All arguments are checked before anything is copied, so a failed call leaves array untouched.
  /// Example: with Count 4, index 2 and count 3 give 2+3=5 &gt; 4, which throws. With count 2,
  /// elements 2 and 3 go to array[arrayIndex] and array[arrayIndex+1]. Elements are read with
  /// getitemcopy rather than getitem.
  /// </summary>
  public void CopyTo(int index, IStatusLightConfigurationProxy[] array, int arrayIndex, int count) {
    if (array == null)
      throw new ArgumentNullException("array");
    if (index < 0)
      throw new ArgumentOutOfRangeException("index", "Value is less than zero");
    if (arrayIndex < 0)
      throw new ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
    if (count < 0)
      throw new ArgumentOutOfRangeException("count", "Value is less than zero");
    if (array.Rank > 1)
      throw new ArgumentException("Multi dimensional array.", "array");
    if (index+count > this.Count || arrayIndex+count > array.Length)
      throw new ArgumentException("Number of elements to copy is too large.");
    for (int i=0; i<count; i++)
      array.SetValue(getitemcopy(index+i), arrayIndex+i);
  }

  IEnumerator<IStatusLightConfigurationProxy> IEnumerable<IStatusLightConfigurationProxy>.GetEnumerator() {
    return new StatusLightConfigurationVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new StatusLightConfigurationVectorEnumerator(this);
  }

  /// <summary>
  /// Returns the concrete enumerator type, so foreach over this class binds to it directly. The two
  /// explicit interface versions create the same enumerator.
  /// </summary>
  public StatusLightConfigurationVectorEnumerator GetEnumerator() {
    return new StatusLightConfigurationVectorEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed partial class StatusLightConfigurationVectorEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<IStatusLightConfigurationProxy>, IDisposable
  {
    private StatusLightConfigurationVector collectionRef;
    private int currentIndex;
    /// <summary>
    /// Element read by the last successful MoveNext. It is null after a failed MoveNext, Reset or
    /// Dispose, and Current treats null as an error.
    /// </summary>
    private object currentObject;
    /// <summary>
    /// Count captured at construction or Reset. MoveNext stops once the live Count differs from it,
    /// which is how size changes are detected.
    /// </summary>
    private int currentSize;

    public StatusLightConfigurationVectorEnumerator(StatusLightConfigurationVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    // Type-safe iterator Current
    public IStatusLightConfigurationProxy Current {
      // The checks run in this order: not yet started, past the snapshot size, then a null
      // element. After MoveNext returns false at the end, currentIndex still points at the last
      // element, so the null check is the one that throws. A null element stored in the vector
      // also makes Current throw.
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > currentSize - 1)
          throw new InvalidOperationException("Enumeration finished.");
        if (currentObject == null)
          throw new InvalidOperationException("Collection modified.");
        return (IStatusLightConfigurationProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Advances only when a next index exists and the size still matches the snapshot. Example:
    /// with a snapshot of 3, an Add raises Count to 4, so the next call returns false and clears
    /// currentObject even though index+1 &lt; 4.
    /// </summary>
    public bool MoveNext() {
      int size = collectionRef.Count;
      bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
      if (moveOkay) {
        currentIndex++;
        currentObject = collectionRef[currentIndex];
      } else {
        currentObject = null;
      }
      return moveOkay;
    }

    /// <summary>
    /// Retakes the size snapshot, so enumeration can restart after the vector changed size.
    /// </summary>
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    /// <summary>
    /// Only resets the position and does not touch the vector.
    /// </summary>
    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  public void Clear() {
    NativeBindings.StatusLightConfigurationVector_Clear(swigCPtr);
    // Every native call is followed by this check. Without it, the native error would stay pending
    // and surface only at a later check.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void Add(IStatusLightConfigurationProxy x) {
    // GetCPtr turns the proxy into its native pointer, and the vector receives that pointer rather
    // than the managed wrapper.
    NativeBindings.StatusLightConfigurationVector_Add(swigCPtr, IStatusLightConfigurationProxy.GetCPtr(x));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Native sizes are unsigned, and Count and Capacity cast them to int.
  /// </summary>
  private uint size() {
    uint ret = NativeBindings.StatusLightConfigurationVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }


  private uint capacity() {
    uint ret = NativeBindings.StatusLightConfigurationVector_capacity(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private void reserve(uint n) {
    NativeBindings.StatusLightConfigurationVector_reserve(swigCPtr, n);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Creates an empty native vector owned by this wrapper. The exception check runs after the
  /// handle is stored.
  /// </summary>
  public StatusLightConfigurationVector() : this(NativeBindings.new_StatusLightConfigurationVector(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Passes the handle of other, which is zero when other is null, to the native side and owns the
  /// resulting vector.
  /// </summary>
  public StatusLightConfigurationVector(StatusLightConfigurationVector other) : this(NativeBindings.new_StatusLightConfigurationVector__SWIG_1(StatusLightConfigurationVector.GetHandle(other)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Passes capacity to the native side as is, so any range check on it happens there.
  /// </summary>
  public StatusLightConfigurationVector(int capacity) : this(NativeBindings.new_StatusLightConfigurationVector__SWIG_2(capacity), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Used only by CopyTo. Like getitem, it wraps a non-zero pointer in a proxy created with
  /// ownership false and returns null for a zero pointer.
  /// </summary>
  private IStatusLightConfigurationProxy getitemcopy(int index) {
    IntPtr cPtr = NativeBindings.StatusLightConfigurationVector_getitemcopy(swigCPtr, index);
    IStatusLightConfigurationProxy ret = (cPtr == IntPtr.Zero) ? null : new IStatusLightConfigurationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private IStatusLightConfigurationProxy getitem(int index) {
    IntPtr cPtr = NativeBindings.StatusLightConfigurationVector_getitem(swigCPtr, index);
    IStatusLightConfigurationProxy ret = (cPtr == IntPtr.Zero) ? null : new IStatusLightConfigurationProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private void setitem(int index, IStatusLightConfigurationProxy val) {
    NativeBindings.StatusLightConfigurationVector_setitem(swigCPtr, index, IStatusLightConfigurationProxy.GetCPtr(val));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// AddRange, InsertRange and SetRange pass values through GetHandle, so a null argument becomes a
  /// zero handle.
  /// </summary>
  public void AddRange(StatusLightConfigurationVector values) {
    NativeBindings.StatusLightConfigurationVector_AddRange(swigCPtr, StatusLightConfigurationVector.GetHandle(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Returns a new owned vector that the caller should dispose to release its native memory. It
  /// returns null if the native side gives back a zero pointer.
  /// </summary>
  public StatusLightConfigurationVector GetRange(int index, int count) {
    IntPtr cPtr = NativeBindings.StatusLightConfigurationVector_GetRange(swigCPtr, index, count);
    StatusLightConfigurationVector ret = (cPtr == IntPtr.Zero) ? null : new StatusLightConfigurationVector(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public void Insert(int index, IStatusLightConfigurationProxy x) {
    NativeBindings.StatusLightConfigurationVector_Insert(swigCPtr, index, IStatusLightConfigurationProxy.GetCPtr(x));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void InsertRange(int index, StatusLightConfigurationVector values) {
    NativeBindings.StatusLightConfigurationVector_InsertRange(swigCPtr, index, StatusLightConfigurationVector.GetHandle(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void RemoveAt(int index) {
    NativeBindings.StatusLightConfigurationVector_RemoveAt(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void RemoveRange(int index, int count) {
    NativeBindings.StatusLightConfigurationVector_RemoveRange(swigCPtr, index, count);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Builds a new owned vector natively from the native pointer of value and from count, with the
  /// same null and ownership rules as GetRange.
  /// </summary>
  public static StatusLightConfigurationVector Repeat(IStatusLightConfigurationProxy value, int count) {
    IntPtr cPtr = NativeBindings.StatusLightConfigurationVector_Repeat(IStatusLightConfigurationProxy.GetCPtr(value), count);
    StatusLightConfigurationVector ret = (cPtr == IntPtr.Zero) ? null : new StatusLightConfigurationVector(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public void Reverse() {
    NativeBindings.StatusLightConfigurationVector_Reverse__SWIG_0(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void Reverse(int index, int count) {
    NativeBindings.StatusLightConfigurationVector_Reverse__SWIG_1(swigCPtr, index, count);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void SetRange(int index, StatusLightConfigurationVector values) {
    NativeBindings.StatusLightConfigurationVector_SetRange(swigCPtr, index, StatusLightConfigurationVector.GetHandle(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Contains, IndexOf, LastIndexOf and Remove pass the native pointer of value, so the comparison
  /// of elements is decided natively.
  /// </summary>
  public bool Contains(IStatusLightConfigurationProxy value) {
    bool ret = NativeBindings.StatusLightConfigurationVector_Contains(swigCPtr, IStatusLightConfigurationProxy.GetCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public int IndexOf(IStatusLightConfigurationProxy value) {
    int ret = NativeBindings.StatusLightConfigurationVector_IndexOf(swigCPtr, IStatusLightConfigurationProxy.GetCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public int LastIndexOf(IStatusLightConfigurationProxy value) {
    int ret = NativeBindings.StatusLightConfigurationVector_LastIndexOf(swigCPtr, IStatusLightConfigurationProxy.GetCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public bool Remove(IStatusLightConfigurationProxy value) {
    bool ret = NativeBindings.StatusLightConfigurationVector_Remove(swigCPtr, IStatusLightConfigurationProxy.GetCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}

}
