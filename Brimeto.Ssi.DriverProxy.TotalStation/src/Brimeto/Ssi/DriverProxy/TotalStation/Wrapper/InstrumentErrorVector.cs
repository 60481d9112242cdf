/*
 * Presents a native vector of IInstrumentErrorProxy handles as a .NET IList, so callers can index,
 * enumerate, copy and edit it like a List. Most members pass swigCPtr to a NativeBindings function
 * and then rethrow any exception the native side left pending in NativeBindings.ExceptionState, so
 * a failure surfaces in the call that caused it. Element wrappers from the indexer and CopyTo do
 * not own their native object, while vectors from the public constructors, GetRange and Repeat own
 * theirs and release it in Dispose. The nested enumerator reads through the indexer and watches
 * Count to notice resizing.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{ 

	public class InstrumentErrorVector : global::System.IDisposable
		, System.Collections.IEnumerable
    , System.Collections.Generic.IList<Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy>
    , System.Collections.Generic.ICollection<Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy>
		, System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy> 
	{
  /// <summary>
  /// Native address of the vector; after Dispose it is zero, and later calls pass that zero handle
  /// to NativeBindings.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native vector; Dispose clears it before deleting, so a
  /// second Dispose or the finalizer cannot delete it again.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer without checking it; cMemoryOwn decides whether Dispose
  /// deletes it.
  /// </summary>
  internal InstrumentErrorVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Turns a null vector into a zero handle instead of throwing, so native calls still get an
  /// argument.
  /// </summary>
  internal static HandleRef getCPtr(InstrumentErrorVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs Dispose when the wrapper is collected without an explicit call, so owned native memory is
  /// still released.
  /// </summary>
  ~InstrumentErrorVector() {
    Dispose();
  }

   public virtual void Dispose() {
    // Locking on the wrapper keeps the check-then-delete sequence from interleaving with another
    // Dispose on the same object.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_InstrumentErrorVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // After disposal the finalizer has nothing left to do.
      GC.SuppressFinalize(this);
    }
  }

    /// <summary>
    /// Creates an empty native vector through the parameterless constructor, then appends the
    /// elements in order; an element that is not an IInstrumentErrorProxy makes the foreach cast
    /// throw InvalidCastException, and the elements before it stay added.
    /// </summary>
    public InstrumentErrorVector(System.Collections.ICollection c) : this() {
      if (c == null)
        throw new System.ArgumentNullException("c");
      foreach (Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy element in c) {
        this.Add(element);
      }
    }

    /// <summary>
    /// The size can change: Add, Insert and the range methods grow or shrink the native vector.
    /// </summary>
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
    /// Indexes are not checked here; a range error can only come from the native call through the
    /// pending-exception check.
    /// </summary>
    public Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy this[int index]  {
      get {
        return getitem(index);
      }
      set {
        setitem(index, value);
      }
    }

    /// <summary>
    /// Setting a value below the current Count throws; otherwise the value goes to reserve.
    /// Example: with Count 4, Capacity = 3 throws and Capacity = 10 calls reserve(10).
    /// </summary>
    public int Capacity {
      get {
        return (int)capacity();
      }
      set {
        if (value < size())
          throw new System.ArgumentOutOfRangeException("Capacity");
        reserve((uint)value);
      }
    }

    /// <summary>
    /// size() is unsigned; the cast gives the int that ICollection requires.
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

    /// <summary>
    /// Copies the whole vector into array starting at its first slot.
    /// </summary>
    public void CopyTo(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy[] array)
    {
      CopyTo(0, array, 0, this.Count);
    }

    public void CopyTo(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy[] array, int arrayIndex)
    {
      CopyTo(0, array, arrayIndex, this.Count);
    }

    /// <summary>
    /// Every argument is checked before the array is touched, so a failing call copies nothing.
    /// Example: Count 5, index 3, count 3 gives 6 &gt; 5 and throws; a 4-slot array with arrayIndex
    /// 2 and count 3 gives 5 &gt; 4 and throws.
    /// </summary>
    public void CopyTo(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy[] array, int arrayIndex, int count)
    {
      if (array == null)
        throw new System.ArgumentNullException("array");
      if (index < 0)
        throw new System.ArgumentOutOfRangeException("index", "Value is less than zero");
      if (arrayIndex < 0)
        throw new System.ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
      if (count < 0)
        throw new System.ArgumentOutOfRangeException("count", "Value is less than zero");
      if (array.Rank > 1)
        throw new System.ArgumentException("Multi dimensional array.", "array");
      if (index+count > this.Count || arrayIndex+count > array.Length)
        throw new System.ArgumentException("Number of elements to copy is too large.");
      // Elements come from getitemcopy rather than getitem, with one native call per element.
      for (int i=0; i<count; i++)
        array.SetValue(getitemcopy(index+i), arrayIndex+i);
    }

    System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy> System.Collections.Generic.IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy>.GetEnumerator() {
      return new InstrumentErrorVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new InstrumentErrorVectorEnumerator(this);
    }

    /// <summary>
    /// All three entry points build the same enumerator type; this public one lets foreach bind to
    /// it directly instead of through an interface.
    /// </summary>
    public InstrumentErrorVectorEnumerator GetEnumerator() {
      return new InstrumentErrorVectorEnumerator(this);
    }

  #region IEnumerable<Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy> Members
  public void Clear() {
    NativeBindings.InstrumentErrorVector_Clear(swigCPtr);
    // Each native call below is followed by this check, so an error recorded during the call is
    // thrown here before anything else runs.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void Add(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy x) {
    NativeBindings.InstrumentErrorVector_Add(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(x));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Raw unsigned accessors behind Count and Capacity.
  /// </summary>
  private uint size() {
    uint ret = NativeBindings.InstrumentErrorVector_size(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private uint capacity() {
    uint ret = NativeBindings.InstrumentErrorVector_capacity(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private void reserve(uint n) {
    NativeBindings.InstrumentErrorVector_reserve(swigCPtr, n);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Owning constructors: each makes a new native vector and passes true, so Dispose deletes it;
  /// the exception check runs only after the chained constructor has wrapped the pointer.
  /// </summary>
  public InstrumentErrorVector() : this(NativeBindings.new_InstrumentErrorVector__SWIG_0(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Copies other at the native level; a null other is sent as a zero handle.
  /// </summary>
  public InstrumentErrorVector(InstrumentErrorVector other) : this(NativeBindings.new_InstrumentErrorVector__SWIG_1(InstrumentErrorVector.getCPtr(other)), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The capacity is passed on unchanged; a negative value is not rejected here.
  /// </summary>
  public InstrumentErrorVector(int capacity) : this(NativeBindings.new_InstrumentErrorVector__SWIG_2(capacity), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Wraps the returned element pointer with ownership false, so disposing that proxy does not
  /// delete the native element; a zero pointer becomes null.
  /// </summary>
  private Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy getitemcopy(int index) {
    IntPtr cPtr = NativeBindings.InstrumentErrorVector_getitemcopy(swigCPtr, index);
    Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  /// <summary>
  /// Same wrapping as getitemcopy but through the getitem binding; the indexer and the enumerator
  /// read through this one.
  /// </summary>
  private Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy getitem(int index) {
    IntPtr cPtr = NativeBindings.InstrumentErrorVector_getitem(swigCPtr, index);
    Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy(cPtr, false);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  private void setitem(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy val) {
    NativeBindings.InstrumentErrorVector_setitem(swigCPtr, index, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(val));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Range methods pass another wrapper's handle; a null argument is sent as a zero handle.
  /// </summary>
  public void AddRange(InstrumentErrorVector values) {
    NativeBindings.InstrumentErrorVector_AddRange(swigCPtr, InstrumentErrorVector.getCPtr(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public InstrumentErrorVector GetRange(int index, int count) {
    IntPtr cPtr = NativeBindings.InstrumentErrorVector_GetRange(swigCPtr, index, count);
    // The returned vector owns its native memory, unlike the element wrappers returned by the
    // indexer.
    InstrumentErrorVector ret = (cPtr == IntPtr.Zero) ? null : new InstrumentErrorVector(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public void Insert(int index, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy x) {
    NativeBindings.InstrumentErrorVector_Insert(swigCPtr, index, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(x));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void InsertRange(int index, InstrumentErrorVector values) {
    NativeBindings.InstrumentErrorVector_InsertRange(swigCPtr, index, InstrumentErrorVector.getCPtr(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void RemoveAt(int index) {
    NativeBindings.InstrumentErrorVector_RemoveAt(swigCPtr, index);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void RemoveRange(int index, int count) {
    NativeBindings.InstrumentErrorVector_RemoveRange(swigCPtr, index, count);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public static InstrumentErrorVector Repeat(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy value, int count) {
    IntPtr cPtr = NativeBindings.InstrumentErrorVector_Repeat(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(value), count);
    // A non-zero result is wrapped as an owning vector, and a zero pointer yields null.
    InstrumentErrorVector ret = (cPtr == IntPtr.Zero) ? null : new InstrumentErrorVector(cPtr, true);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public void Reverse() {
    NativeBindings.InstrumentErrorVector_Reverse__SWIG_0(swigCPtr);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void Reverse(int index, int count) {
    NativeBindings.InstrumentErrorVector_Reverse__SWIG_1(swigCPtr, index, count);
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  public void SetRange(int index, InstrumentErrorVector values) {
    NativeBindings.InstrumentErrorVector_SetRange(swigCPtr, index, InstrumentErrorVector.getCPtr(values));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// Contains, IndexOf, LastIndexOf and Remove pass the element's native handle, and the comparison
  /// runs in native code.
  /// </summary>
  public bool Contains(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy value) {
    bool ret = NativeBindings.InstrumentErrorVector_Contains(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public int IndexOf(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy value) {
    int ret = NativeBindings.InstrumentErrorVector_IndexOf(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public int LastIndexOf(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy value) {
    int ret = NativeBindings.InstrumentErrorVector_LastIndexOf(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  public bool Remove(Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy value) {
    bool ret = NativeBindings.InstrumentErrorVector_Remove(swigCPtr, Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy.getCPtr(value));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    return ret;
  }

  #endregion

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
	public sealed class InstrumentErrorVectorEnumerator : System.Collections.IEnumerator
    , System.Collections.Generic.IEnumerator<Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy>
        {
		/// <summary>
		/// The vector being enumerated; the enumerator never disposes it.
		/// </summary>
		private InstrumentErrorVector collectionRef;
		private int currentIndex;
		private object currentObject;
		/// <summary>
		/// Count captured at construction; a later difference makes MoveNext stop and Reset throw.
		/// </summary>
		private int currentSize;
		
		public InstrumentErrorVectorEnumerator(InstrumentErrorVector collection) {
			collectionRef = collection;
			// -1 means before the first element, where Current throws.
			currentIndex = -1;
			currentObject = null;
			currentSize = collectionRef.Count;
		}

		// Type-safe iterator Current
		public Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy Current {
		  get {
		    if (currentIndex == -1)
		      throw new System.InvalidOperationException("Enumeration not started.");
		    // An index past the snapshot size means the enumeration already ran past the end.
		    if (currentIndex > currentSize - 1)
		      throw new System.InvalidOperationException("Enumeration finished.");
		    // currentObject is null after any MoveNext that returned false, so Current throws here
		    // in that case.
		    if (currentObject == null)
                throw new System.InvalidOperationException("Collection modified.");
            return (Brimeto.Ssi.DriverProxy.Common.Wrapper.IInstrumentErrorProxy)currentObject;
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
			// Advances only while another element exists and Count still equals the snapshot.
			// Example: snapshot 3, index 1, Count 3 moves to index 2; if an Add made Count 4, it
			// returns false even though elements remain.
			bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
			if (moveOkay) {
				currentIndex++;
				// Reads through the indexer, so it sees whatever element is now at that position,
				// even a replaced one.
				currentObject = collectionRef[currentIndex];
			} else {
				currentObject = null;
			}
			return moveOkay;
		}

		public void Reset() {
			// State is cleared before the size check, so even when Reset throws the enumerator is
			// back before the first element.
			currentIndex = -1;
			currentObject = null;
			if (collectionRef.Count != currentSize) {
				throw new System.InvalidOperationException("Collection modified.");
			}
		}
        
        /// <summary>
        /// Resets only this enumerator; the vector is left untouched.
        /// </summary>
        public void Dispose() {
            currentIndex = -1;
            currentObject = null;
        }
  }
}

}
