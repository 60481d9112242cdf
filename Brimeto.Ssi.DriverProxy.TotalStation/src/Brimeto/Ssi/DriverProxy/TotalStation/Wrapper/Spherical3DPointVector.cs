/*
 * Exposes a natively held vector of Spherical3DPointProxy elements as a .NET IList, so managed
 * code can index, enumerate, copy and edit it while the storage stays on the native side. Each
 * public member forwards to a NativeBindings call with the wrapped handle swigCPtr and then checks
 * NativeBindings.ExceptionState, rethrowing any exception the native call left pending. The
 * swigCMemOwn flag decides whether Dispose or the finalizer deletes the native vector. The nested
 * enumerator reads elements through the indexer and compares Count with a snapshot to detect size
 * changes during iteration.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed face of one native vector; swigCPtr must stay valid from construction until Dispose
/// zeroes it, and every call after that passes a zero handle to the native side.
/// </summary>
public class Spherical3DPointVector : IDisposable, System.Collections.IEnumerable
    , System.Collections.Generic.IList<Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy>
    , System.Collections.Generic.ICollection<Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy> {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this object must delete the native vector; Dispose clears it before deleting so the
  /// delete cannot run twice.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer without allocating; GetRange and Repeat pass true so the
  /// returned vector owns its result.
  /// </summary>
  internal Spherical3DPointVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Maps a null vector to a zero handle, so the copy constructor, AddRange, InsertRange and
  /// SetRange can hand null straight to the native side instead of failing here.
  /// </summary>
  internal static HandleRef GetHandle(Spherical3DPointVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~Spherical3DPointVector() {
    Dispose();
  }

  /// <summary>
  /// Idempotent: after the first call the handle is zero, so later calls skip the delete and only
  /// repeat SuppressFinalize. The lock keeps a Dispose call on another thread and the finalizer
  /// from both passing the zero check.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_Spherical3DPointVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    /// <summary>
    /// Chains to the parameterless constructor first, so a new owned native vector exists before
    /// elements are added one at a time. The foreach casts each element, so an item of any other
    /// type throws InvalidCastException partway, leaving the earlier items already added.
    /// </summary>
    public Spherical3DPointVector(System.Collections.ICollection c) : this() {
      if (c == null)
        throw new ArgumentNullException("c");
      foreach (Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy element in c) {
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
    /// Both accessors take the index unchecked here; any range check and its exception come back
    /// through the pending-exception path in getitem and setitem.
    /// </summary>
    public Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy this[int index] {
      get {
        return getitem(index);
      }
      set {
        setitem(index, value);
      }
    }

    public int Capacity {
      get {
        return (int)capacity();
      }
      // The int value is compared against the uint size as long, so any negative value is rejected
      // before the uint cast. Example: with 5 elements, setting 3 or -1 throws, while setting 8
      // reserves room for 8.
      set {
        if (value < size())
          throw new ArgumentOutOfRangeException("Capacity");
        reserve((uint)value);
      }
    }

    /// <summary>
    /// Narrows the native uint size to int.
    /// </summary>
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

    public void CopyTo(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy[] array)
    {
      CopyTo(0, array, 0, this.Count);
    }

    public void CopyTo(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy[] array, int arrayIndex)
    {
      CopyTo(0, array, arrayIndex, this.Count);
    }

    /// <summary>
    /// Validates everything before copying, so a rejected call writes nothing. Example: with Count
    /// 5, index 2 and count 4 give 6 &gt; 5 and throw; with index 1 and count 4 into an array of
    /// length 6 at arrayIndex 2, elements 1..4 land in slots 2..5. Elements come from getitemcopy,
    /// not the indexer.
    /// </summary>
    public void CopyTo(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy[] array, int arrayIndex, int count)
    {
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
      // Both limits are checked together, so too few source elements and too little target room
      // raise the same ArgumentException.
      if (index+count > this.Count || arrayIndex+count > array.Length)
        throw new ArgumentException("Number of elements to copy is too large.");
      for (int i=0; i<count; i++)
        array.SetValue(getitemcopy(index+i), arrayIndex+i);
    }

    #region IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy> Members

    System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy> System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy>.GetEnumerator() {
        return new Spherical3DPointVectorEnumerator(this);
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new Spherical3DPointVectorEnumerator(this);
    }

    #endregion

    /// <summary>
    /// The public method returns the concrete enumerator type, so foreach over a
    /// Spherical3DPointVector binds to it rather than to either interface method.
    /// </summary>
    public Spherical3DPointVectorEnumerator GetEnumerator() {
      return new Spherical3DPointVectorEnumerator(this);
    }

    #region Type-safe enumerator
    /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
    /// whenever the collection is modified. This has been done for changes in the size of the
    /// collection but not when one of the elements of the collection is modified as it is a bit
    /// tricky to detect unmanaged code that modifies the collection under our feet.
    public sealed class Spherical3DPointVectorEnumerator : System.Collections.IEnumerator
        , System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy>
    {
      private Spherical3DPointVector collectionRef;
      private int currentIndex;
      private object currentObject;
      /// <summary>
      /// Count taken when the enumerator is created; MoveNext and Reset compare against it to
      /// detect insertions or removals.
      /// </summary>
      private int currentSize;

      public Spherical3DPointVectorEnumerator(Spherical3DPointVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
        currentSize = collectionRef.Count;
      }

      // Type-safe iterator Current
      public Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy Current {
        // After MoveNext returns false, currentObject is null, so reading Current then throws.
        get {
          if (currentIndex == -1)
            throw new InvalidOperationException("Enumeration not started.");
          if (currentIndex > currentSize - 1)
            throw new InvalidOperationException("Enumeration finished.");
          if (currentObject == null)
            throw new InvalidOperationException("Collection modified.");
          return (Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy)currentObject;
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
        // Stops both at the end and as soon as the live Count differs from the snapshot; in either
        // case currentIndex is left unchanged and currentObject is cleared.
        bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
        if (moveOkay) {
          currentIndex++;
          // Each step reads through the indexer, so the element is fetched from the native vector
          // at that moment rather than from a snapshot.
          currentObject = collectionRef[currentIndex];
        } else {
          currentObject = null;
        }
        return moveOkay;
      }

      /// <summary>
      /// Rewinds before checking, so even when the size has changed and it throws, the enumerator
      /// is already back before the first element.
      /// </summary>
      public void Reset() {
        currentIndex = -1;
        currentObject = null;
        if (collectionRef.Count != currentSize) {
          throw new InvalidOperationException("Collection modified.");
        }
      }

        /// <summary>
        /// Only clears the cursor; the vector itself and its native memory are untouched.
        /// </summary>
        public void Dispose() {
            currentIndex = -1;
            currentObject = null;
        }
    }
    #endregion

    public void Clear() {
      NativeBindings.Spherical3DPointVector_Clear(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public void Add(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy x) {
      // Passes the proxy's native pointer; the element's native contents stay with the proxy's own
      // object, whose lifetime this vector does not manage.
      NativeBindings.Spherical3DPointVector_Add(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(x));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    private uint size() {
      uint ret = NativeBindings.Spherical3DPointVector_size(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    private uint capacity() {
      uint ret = NativeBindings.Spherical3DPointVector_capacity(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    private void reserve(uint n) {
      NativeBindings.Spherical3DPointVector_reserve(swigCPtr, n);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    /// <summary>
    /// Creates an empty native vector and owns it, so disposing this object deletes it.
    /// </summary>
    public Spherical3DPointVector() : this(NativeBindings.new_Spherical3DPointVector__SWIG_0(), true) {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    /// <summary>
    /// A null other is passed as a zero handle via GetHandle, leaving the native side to decide the
    /// outcome, which surfaces through the pending-exception check.
    /// </summary>
    public Spherical3DPointVector(Spherical3DPointVector other) : this(NativeBindings.new_Spherical3DPointVector__SWIG_1(Spherical3DPointVector.GetHandle(other)), true) {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    /// <summary>
    /// The int is passed to the native constructor as is; a negative value is not checked here.
    /// </summary>
    public Spherical3DPointVector(int capacity) : this(NativeBindings.new_Spherical3DPointVector__SWIG_2(capacity), true) {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    private Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy getitemcopy(int index) {
      IntPtr cPtr = NativeBindings.Spherical3DPointVector_getitemcopy(swigCPtr, index);
      // The proxy is built with ownership false, so disposing it never deletes the native element;
      // a zero pointer becomes null. The proxy is created before the pending-exception check, so a
      // failed call still throws.
      Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy(cPtr, false);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    /// <summary>
    /// Backs the indexer getter and the enumerator; like getitemcopy, it wraps the pointer without
    /// ownership.
    /// </summary>
    private Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy getitem(int index) {
      IntPtr cPtr = NativeBindings.Spherical3DPointVector_getitem(swigCPtr, index);
      Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy(cPtr, false);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    private void setitem(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy val) {
      NativeBindings.Spherical3DPointVector_setitem(swigCPtr, index, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(val));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public void AddRange(Spherical3DPointVector values) {
      NativeBindings.Spherical3DPointVector_AddRange(swigCPtr, Spherical3DPointVector.GetHandle(values));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public Spherical3DPointVector GetRange(int index, int count) {
      IntPtr cPtr = NativeBindings.Spherical3DPointVector_GetRange(swigCPtr, index, count);
      // The returned vector owns its native memory and must be disposed by the caller to release
      // it at once rather than at finalization.
      Spherical3DPointVector ret = (cPtr == IntPtr.Zero) ? null : new Spherical3DPointVector(cPtr, true);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public void Insert(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy x) {
      NativeBindings.Spherical3DPointVector_Insert(swigCPtr, index, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(x));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public void InsertRange(int index, Spherical3DPointVector values) {
      NativeBindings.Spherical3DPointVector_InsertRange(swigCPtr, index, Spherical3DPointVector.GetHandle(values));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public void RemoveAt(int index) {
      NativeBindings.Spherical3DPointVector_RemoveAt(swigCPtr, index);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public void RemoveRange(int index, int count) {
      NativeBindings.Spherical3DPointVector_RemoveRange(swigCPtr, index, count);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public static Spherical3DPointVector Repeat(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy value, int count) {
      IntPtr cPtr = NativeBindings.Spherical3DPointVector_Repeat(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(value), count);
      // Static, so no handle of this instance is involved; the result is owned like GetRange's.
      Spherical3DPointVector ret = (cPtr == IntPtr.Zero) ? null : new Spherical3DPointVector(cPtr, true);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public void Reverse() {
      NativeBindings.Spherical3DPointVector_Reverse__SWIG_0(swigCPtr);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    /// <summary>
    /// Reverses only the count elements starting at index; range checks happen natively and come
    /// back through the pending exception.
    /// </summary>
    public void Reverse(int index, int count) {
      NativeBindings.Spherical3DPointVector_Reverse__SWIG_1(swigCPtr, index, count);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public void SetRange(int index, Spherical3DPointVector values) {
      NativeBindings.Spherical3DPointVector_SetRange(swigCPtr, index, Spherical3DPointVector.GetHandle(values));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public bool Contains(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy value) {
      bool ret = NativeBindings.Spherical3DPointVector_Contains(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(value));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    /// <summary>
    /// Element comparison is done by the native side on the proxy's pointer.
    /// </summary>
    public int IndexOf(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy value) {
      int ret = NativeBindings.Spherical3DPointVector_IndexOf(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(value));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public int LastIndexOf(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy value) {
      int ret = NativeBindings.Spherical3DPointVector_LastIndexOf(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(value));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    /// <summary>
    /// Returns the native result directly, so false means nothing matched; the list interface's
    /// Remove contract relies on that value.
    /// </summary>
    public bool Remove(Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy value) {
      bool ret = NativeBindings.Spherical3DPointVector_Remove(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.Spherical3DPointProxy.getCPtr(value));
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }
}

}
