namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A list of <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" /> 
/// elements whose storage is held by the native library. <br />
/// The "accessor functions" are implemented in the native library. <br />
/// Using functions such as <see cref="RemoveRange" />, 
/// <see cref="AddRange" />, <see cref="SetRange" />  <see cref="Reverse()" /> 
/// or <see cref="Repeat" /> instead of manual loops can be vastly faster. 
/// </summary>
public class I3DPointVectorTS : IDisposable, IList<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy> {
  /// <summary>
  /// Native pointer to the vector. Every wrapper method passes it to native code, and Dispose
  /// resets it to zero.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native vector. A wrapper created with false only borrows
  /// it.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// When cMemoryOwn is true, this wrapper is responsible for deleting cPtr. GetRange, Repeat and
  /// the public constructors pass true.
  /// </summary>
  internal I3DPointVectorTS(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native calls get a null pointer instead of a
  /// NullReferenceException.
  /// </summary>
  internal static HandleRef GetHandle(I3DPointVectorTS obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Releases an owned native vector if the caller never calls Dispose.
  /// </summary>
  ~I3DPointVectorTS() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock keeps a finalizer and an explicit Dispose from both deleting the same native
    // vector.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        // The ownership flag is cleared before deleting, so a second Dispose call skips the
        // delete.
        swigCMemOwn = false;
        NativeBindings.delete_I3DPointVectorTS(swigCPtr);
      }
      // The handle is reset even when not owned, so later calls on this wrapper pass a null
      // pointer.
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      // Once native storage is released, the finalizer has nothing left to do.
      GC.SuppressFinalize(this);
    }
  }
  #region C# wrapper class
  /// <summary>
  /// Initializes a new instance of the <see cref="I3DPointVectorTS"/> class 
  /// and adds every element of the given collection to it. 
  /// </summary>
  /// <param name="c">
  /// A ICollection
  /// </param>
  public I3DPointVectorTS(System.Collections.ICollection c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    // Each element is cast to I3DPointProxy. An element of another type throws partway through,
    // and the elements before it stay added.
    foreach (Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy element in c) {
      this.Add(element);
    }
  }
  #endregion

  #region IList explicit implementation 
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
  #endregion

  /// <summary>
  /// Gets or sets the element at the specified index.
  /// </summary>
  /// <value>
  /// The element at the specified index.
  /// </value>
  public Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy this[int index]  {
    get {
      // The returned proxy is built with cMemoryOwn false, so disposing it never deletes the
      // element held by the vector.
      return getitem(index);
    }
    set {
      setitem(index, value);
    }
  }

  /// <summary>
  /// Gets the size of the reserved memory.
  /// </summary>
  /// <value>
  /// The size of the reserved space;
  /// </value>
  public int Capacity {
    get {
      // Native capacity is unsigned and is cast to int here.
      return (int)capacity();    
    }
    set {
      // Rejects any capacity below the current count, which covers all negative values. With Count
      // 5, both 3 and -1 throw; with an empty list, -1 still throws because -1 < 0. So the uint
      // cast below only sees non-negative values.
      if (value < size())
        throw new System.ArgumentOutOfRangeException("Capacity");
      reserve((uint)value);
    }
  }

  /// <summary>
  ///  Gets the number of elements contained in the <see cref="I3DPointVectorTS" />. 
  /// </summary>
  /// <value>
  /// The number of elements contained in the <see cref="I3DPointVectorTS" />
  /// </value>
  public int Count {
    get {
      // Native size is unsigned and is cast to int. Count, CopyTo bounds and the enumerator all
      // depend on this value.
      return (int)size();
    }
  }

  /// <summary>
  /// Does not apply, there is no synchronization in wrapped objects. 
  /// This property always returns false. 
  /// </summary>
  public bool IsSynchronized {
    get {
      return false; 
    }
  }

  /// <summary>
  /// Copies the elements of the <see cref="I3DPointVectorTS" /> to the given 
  /// one dimensional array.
  /// </summary>
  /// <param name="array">
  /// An array of <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" />.
  /// </param>
  public void CopyTo(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy[] array) {
    // Copies the whole list starting at element 0 into the array starting at slot 0.
    CopyTo(0, array, 0, this.Count);
  }

  /// <summary>
  /// Copies the elements of the <see cref="I3DPointVectorTS" /> to the given 
  /// one dimensional array.
  /// </summary>
  /// <param name="array">
  /// An array of <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" />.
  /// </param>
  /// <param name="arrayIndex">
  /// An index into <paramref name="array" />.
  /// </param>
  public void CopyTo(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy[] array, int arrayIndex) {
    // Copies the whole list starting at element 0 into the array starting at arrayIndex.
    CopyTo(0, array, arrayIndex, Count);
  }

  /// <summary>
  /// Copies a specified number of elements of the <see cref="I3DPointVectorTS" />
  /// to the given one dimensional array.
  /// </summary>
  /// <param name="index">
  /// The index of the first element to copy.
  /// </param>
  /// <param name="array">
  /// An array of <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" />
  /// </param>
  /// <param name="arrayIndex">
  /// An index into <paramref name="array" />.
  /// </param>
  /// <param name="count">
  /// The number of elements to copy to <paramref name="array" />.
  /// </param>
  public void CopyTo(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy[] array, int arrayIndex, int count) {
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
    // All arguments are checked before anything is written, so a bad range leaves the array
    // untouched. For example, Count 5 with index 3 and count 3 needs 6 elements and throws. An
    // array of length 4 with arrayIndex 2 and count 3 needs slot 4 and also throws.
    if (index+count > this.Count || arrayIndex+count > array.Length)
      throw new ArgumentException("Number of elements to copy is too large.");
    // Each element goes through getitemcopy. A native failure partway through leaves the earlier
    // slots already filled.
    for (int i=0; i<count; i++)
      array.SetValue(getitemcopy(index+i), arrayIndex+i);
  }

  /// <summary>
  /// Returns an enumerator that iterates through the <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <returns>
  /// A <see cref="I3DPointVectorTSEnumerator" /> for the
  /// <see cref="I3DPointVectorTS" />.
  /// </returns>
  System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy> System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy>.GetEnumerator() {
    // Same enumerator as the public GetEnumerator, exposed through the generic interface.
    return new I3DPointVectorTSEnumerator(this);
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
    return new I3DPointVectorTSEnumerator(this);
  }

  /// <summary>
  /// Returns an enumerator that iterates through the <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <returns>
  /// A <see cref="I3DPointVectorTSEnumerator" /> for the
  /// <see cref="I3DPointVectorTS" />.
  /// </returns>
  public I3DPointVectorTSEnumerator GetEnumerator() {
    return new I3DPointVectorTSEnumerator(this);
  }

  // Type-safe enumerator
  /// <summary>
  /// An iterator that can be used to iterate through a 
  /// <see cref="I3DPointVectorTS" />.
  /// </summary>
  public sealed class I3DPointVectorTSEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy> {
    private I3DPointVectorTS collectionRef;
    private int currentIndex;
    private object currentObject;
    private int currentSize;

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="I3DPointVectorTSEnumerator" /> class.
    /// </summary>
    /// <param name="collection">
    /// The collection that should be iterated.
    /// </param>
    public I3DPointVectorTSEnumerator(I3DPointVectorTS collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
      // The count is captured once here. MoveNext and Reset treat any later change in Count as a
      // modification, but an in-place set that keeps the count is not detected.
      currentSize = collectionRef.Count;
    }

    /// <summary>
    /// Gets the current element in the collection.
    /// </summary>
    /// <value>
    /// The current element in the collection.
    /// </value>
    public Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy Current {
      get {
        // Current is only valid after a successful MoveNext.
        if (currentIndex == -1)
          throw new System.InvalidOperationException("Enumeration not started.");
        if (currentIndex > currentSize - 1)
          throw new System.InvalidOperationException("Enumeration finished.");
        // MoveNext clears currentObject whenever it fails, so reading Current after a failed move
        // ends up here.
        if (currentObject == null)
          throw new System.InvalidOperationException("Collection modified.");
        return (Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy)currentObject;
      }
    }

    // Type-unsafe IEnumerator.Current
    object System.Collections.IEnumerator.Current {
      get {
        return Current;
      }
    }

    /// <summary>
    /// Advances the enumerator to the next element of the collection.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if the enumerator was successfully advanced 
    /// to the next element; <see langword="false" /> if the enumerator has 
    /// passed the end of the collection.
    /// </returns>
    public bool MoveNext() {
      int collectionSize = this.collectionRef.Count;
      // Both conditions must hold to advance. The index must stay in range and the count must
      // still match the snapshot; otherwise the enumerator stops without throwing.
      bool moveOkay = (currentIndex+1 < collectionSize) && (collectionSize == currentSize);
      if (moveOkay) {
        currentIndex++; 
        // Reads through the indexer, so each step is a native call and yields a non-owning proxy.
        currentObject = this.collectionRef[currentIndex];
      } else {
        currentObject = null;
      }
      return moveOkay;
    }

    /// <summary>
    /// Sets the enumerator to its initial position, which is before the 
    /// first element in the collection.
    /// </summary>
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      // The position is reset before the check, so the enumerator is back at the start even when
      // this throws.
      if (this.collectionRef.Count != currentSize) {
        throw new System.InvalidOperationException("Collection modified.");
      }
    }


    /// <summary>
    /// Dispose the object.
    /// </summary>
    public void Dispose() {
      // The enumerator owns no native resource. Dispose only resets position and leaves the
      // collection alone.
      currentIndex = -1;
      currentObject = null;
    }
  }

  /// <summary>
  /// Clears the contents of the <see cref="I3DPointVectorTS" />.
  /// </summary>
  public void Clear() {
    NativeBindings.I3DPointVectorTS_Clear(swigCPtr);
    // Native errors are not thrown across the boundary; they are stored as pending. Every native
    // call in this class is followed by this check, which rethrows the error on the managed side.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Adds an object to the end of the <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <param name="x">
  /// The <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" /> 
  /// to be added to the end of the <see cref="I3DPointVectorTS" />.
  /// </param>
  public void Add(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy x) {
    NativeBindings.I3DPointVectorTS_Add(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(x));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  private uint size() {
    uint ret = NativeBindings.I3DPointVectorTS_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private uint capacity() {
    uint ret = NativeBindings.I3DPointVectorTS_capacity(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private void reserve(uint n) {
    NativeBindings.I3DPointVectorTS_reserve(swigCPtr, n);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="I3DPointVectorTS" /> class.
  /// </summary>
  public I3DPointVectorTS() : this(NativeBindings.new_I3DPointVectorTS__SWIG_0(), true) {
    // By the time this check runs, the chained constructor has already taken ownership of the new
    // native vector.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="I3DPointVectorTS" /> class
  /// from a copy of another <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <param name="other">
  /// The other <see cref="I3DPointVectorTS" /> to copy.
  /// </param>
  public I3DPointVectorTS(I3DPointVectorTS other) : this(NativeBindings.new_I3DPointVectorTS__SWIG_1(I3DPointVectorTS.GetHandle(other)), true) {
    // A null other is passed to native code as a zero handle.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="I3DPointVectorTS" /> class from an
  /// initial capacity.
  /// </summary>
  /// <param name="capacity">
  /// The initial capacity of the <see cref="I3DPointVectorTS" /> to create.
  /// </param>
  public I3DPointVectorTS(int capacity) : this(NativeBindings.new_I3DPointVectorTS__SWIG_2((uint)capacity), true) {
    // The int is reinterpreted as unsigned before reaching native code; for example, -1 becomes
    // 4294967295.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  private Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy getitemcopy(int index) {
    global::System.IntPtr cPtr = NativeBindings.I3DPointVectorTS_getitemcopy(swigCPtr, index);
    // A zero pointer becomes null. Otherwise the proxy is built with cMemoryOwn false, so it does
    // not own what it points to.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy getitem(int index) {
    global::System.IntPtr cPtr = NativeBindings.I3DPointVectorTS_getitem(swigCPtr, index);
    // Same null and ownership rule as getitemcopy. The indexer and the enumerator read through
    // this method.
    Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private void setitem(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy val) {
    NativeBindings.I3DPointVectorTS_setitem(swigCPtr, index, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(val));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Adds the elements of a <see cref="I3DPointVectorTS" /> to the end of 
  /// this <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <param name="values">
  /// The <see cref="I3DPointVectorTS" /> whose elements should be 
  /// added to the end of this <see cref="I3DPointVectorTS" />.
  /// </param>
  public void AddRange(I3DPointVectorTS values) {
    NativeBindings.I3DPointVectorTS_AddRange(swigCPtr, I3DPointVectorTS.GetHandle(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Retrieves a range of elements.
  /// </summary>
  /// <param name="index">
  /// The 0-based index of the first element in the range.
  /// </param>
  /// <param name="count">
  /// The number of elements to return.
  /// </param>
  /// <returns>
  /// Returns a <see cref="I3DPointVectorTS" /> containing the specified 
  /// range of elements.
  /// </returns>
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// If <paramref name="index" /> is not a valid index in the 
  /// <see cref="I3DPointVectorTS" />.
  /// </exception>
  /// <exception cref="System.ArgumentException">
  /// <paramref name="index" /> and <paramref name="count" /> do not denote a 
  /// valid range of elements in the <see cref="I3DPointVectorTS" />.
  /// </exception>
  public I3DPointVectorTS GetRange(int index, int count) {
    global::System.IntPtr cPtr = NativeBindings.I3DPointVectorTS_GetRange(swigCPtr, index, count);
    // The new vector is owned by the returned wrapper. The caller releases it with Dispose, or the
    // finalizer does.
    I3DPointVectorTS ret = (cPtr == global::System.IntPtr.Zero) ? null : new I3DPointVectorTS(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Inserts an element into the <see cref="I3DPointVectorTS" /> at the 
  /// specified index.
  /// </summary>
  /// <param name="index">
  /// The index at which <paramref name="x" /> is to be inserted.
  /// </param>
  /// <param name="x">
  /// The <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" /> 
  /// to be inserted into the <see cref="I3DPointVectorTS" />.
  /// </param>
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// If <paramref name="index" /> is not a valid index in the 
  /// <see cref="I3DPointVectorTS" />.
  /// </exception>
  public void Insert(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy x) {
    NativeBindings.I3DPointVectorTS_Insert(swigCPtr, index, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(x));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Inserts the elements of a <see cref="I3DPointVectorTS" /> into the 
  /// <see cref="I3DPointVectorTS" /> at the specified index.
  /// </summary>
  /// <param name="index">
  /// The index at which the new elements should be inserted.
  /// </param>
  /// <param name="values">
  /// The <see cref="I3DPointVectorTS" /> whose elements should be 
  /// inserted into this <see cref="I3DPointVectorTS" />.
  /// </param>
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// If <paramref name="index" /> is not a valid index in the 
  /// <see cref="I3DPointVectorTS" />.
  /// </exception>
  public void InsertRange(int index, I3DPointVectorTS values) {
    NativeBindings.I3DPointVectorTS_InsertRange(swigCPtr, index, I3DPointVectorTS.GetHandle(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Removes an element from the <see cref="I3DPointVectorTS" /> at 
  /// the specified index.
  /// </summary>
  /// <param name="index">
  /// The index at which the item is to be removed.
  /// </param>
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// If <paramref name="index" /> is not a valid index in the 
  /// <see cref="I3DPointVectorTS" />.
  /// </exception>
  public void RemoveAt(int index) {
    NativeBindings.I3DPointVectorTS_RemoveAt(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Removes a range of elements from the <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <param name="index">
  /// The index at which the range of elements to remove starts.
  /// </param>
  /// <param name="count">
  /// The number of elements in the range to remove.
  /// </param>
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// If <paramref name="index" /> is not a valid index in the 
  /// <see cref="I3DPointVectorTS" />.
  /// </exception>
  public void RemoveRange(int index, int count) {
    NativeBindings.I3DPointVectorTS_RemoveRange(swigCPtr, index, count);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Creates a <see cref="I3DPointVectorTS" /> containing a specified number 
  /// of element values.
  /// </summary>
  /// <param name="value">
  /// The element value to be repeated.
  /// </param>
  /// <param name="count">
  /// The number of times to repeat <paramref name="value" />.
  /// </param>
  /// <returns>
  /// A <see cref="I3DPointVectorTS" /> consisting of <paramref name="count" />  
  /// copies of
  /// <paramref name="value" />.
  /// </returns>
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// Thrown if <paramref name="count" /> is less than 0, or larger than the
  /// largest <see cref="I3DPointVectorTS" />.
  /// </exception>
  public static I3DPointVectorTS Repeat(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy value, int count) {
    global::System.IntPtr cPtr = NativeBindings.I3DPointVectorTS_Repeat(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(value), count);
    // Static, so no existing vector is involved. The result is owned by the returned wrapper, as
    // with GetRange.
    I3DPointVectorTS ret = (cPtr == global::System.IntPtr.Zero) ? null : new I3DPointVectorTS(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Reverses the order of the elements in the entire 
  /// <see cref="I3DPointVectorTS" />.
  /// </summary>
  public void Reverse() {
    NativeBindings.I3DPointVectorTS_Reverse__SWIG_0(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Reverses the order of the elements in the specified range.
  /// </summary> 
  /// <param name="index">
  /// The index at which the range of elements to reverse starts.
  /// </param>
  /// <param name="count">
  /// The number of elements in the range to reverse.
  /// </param>
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// If <paramref name="index" /> is not a valid index in the 
  /// <see cref="I3DPointVectorTS" />.
  /// </exception>
  public void Reverse(int index, int count) {
    NativeBindings.I3DPointVectorTS_Reverse__SWIG_1(swigCPtr, index, count);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Sets the value of the element at a given index.
  /// </summary> 
  /// <param name="index">
  /// The index at which the value is to be set.
  /// </param>
  /// <param name="values">
  /// The <see cref="I3DPointVectorTS" /> whose elements should be
  /// used to set the values to start at <paramref name="index" />.
  /// </param> 
  /// <exception cref="System.ArgumentOutOfRangeException">
  /// If <paramref name="index" /> is not a valid index in the 
  /// <see cref="I3DPointVectorTS" />.
  /// </exception>
  public void SetRange(int index, I3DPointVectorTS values) {
    NativeBindings.I3DPointVectorTS_SetRange(swigCPtr, index, I3DPointVectorTS.GetHandle(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Determines whether an element is in the <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <param name="value">
  /// The <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" /> 
  /// to locate in the <see cref="I3DPointVectorTS" />.
  /// </param>
  /// <returns>
  /// <see langword="true" /> if <paramref name="value" /> is found in the
  /// <see cref="I3DPointVectorTS" />; otherwise, <see langword="false" />.
  /// </returns>
  public bool Contains(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy value) {
    // Contains, IndexOf, LastIndexOf and Remove pass the element's native pointer. Matching is
    // decided in native code.
    bool ret = NativeBindings.I3DPointVectorTS_Contains(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Searches for the specified object and returns the zero-based index of 
  /// the first occurrence within the entire <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <param name="value">
  /// The <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" /> 
  /// to locate in the <see cref="I3DPointVectorTS" />.
  /// </param>
  /// <returns>
  /// The zero-based index of the first occurrence of <paramref name="value" />
  /// in the entire <see cref="I3DPointVectorTS" />, if found; otherwise, 
  /// <c>-1</c>.
  /// </returns>
  public int IndexOf(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy value) {
    int ret = NativeBindings.I3DPointVectorTS_IndexOf(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Searches for the specified object and returns the zero-based index of 
  /// the last occurrence within the entire <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <remarks>
  /// The entire <see cref="I3DPointVectorTS" /> is searched backward starting 
  /// at the last element and ending at the first element.
  /// </remarks>
  /// <param name="value">
  /// The <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" /> 
  /// to locate in the <see cref="I3DPointVectorTS" />.
  /// </param>
  /// <returns>
  /// The zero-based index of the last occurrence of <paramref name="value" />
  /// in the entire <see cref="I3DPointVectorTS" />, if found; otherwise, 
  /// <c>-1</c>.
  /// </returns>
  public int LastIndexOf(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy value) {
    int ret = NativeBindings.I3DPointVectorTS_LastIndexOf(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Removes the first occurrence of a specific object from the
  /// <see cref="I3DPointVectorTS" />.
  /// </summary>
  /// <param name="value">
  /// The <see cref="Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy" />
  ///  to remove from the <see cref="I3DPointVectorTS" />.
  /// </param>
  /// <returns>
  /// <c>true</c> if item is successfully removed; otherwise, <c>false</c>. 
  /// This method also returns <c>false</c> if <paramref name="value" /> was 
  /// not found in the
  /// <see cref="I3DPointVectorTS" />.
  /// </returns>
  public bool Remove(Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy value) {
    bool ret = NativeBindings.I3DPointVectorTS_Remove(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.I3DPointProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

}
}
