/*
 * Exposes a native vector of search-parameter proxies as a .NET IList, forwarding its operations
 * through NativeBindings. The class holds only a handle to the native vector and an ownership
 * flag. Element reads wrap native element pointers in non-owning ISearchParameterProxy objects,
 * while GetRange and Repeat return new owning vectors. After every native call except the delete
 * in Dispose, the pending-exception state is checked and rethrown, so native errors surface as
 * .NET exceptions at the call site. The nested enumerator reads through the indexer and stops once
 * the element count differs from the count it captured at the start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

    /// <summary>
    /// An instance frees the native vector only if it owns it: the public constructors, GetRange
    /// and Repeat create owning instances, and the internal constructor takes the ownership flag
    /// from its caller.
    /// </summary>
    public class SearchParameterVector : IDisposable, IEnumerable, IList<ISearchParameterProxy>, ICollection<ISearchParameterProxy>, IEnumerable<ISearchParameterProxy> 
    {
        /// <summary>
        /// Pointer to the native vector; it is set to zero on Dispose, after which native calls on
        /// this instance receive a null handle.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// When true, Dispose deletes the native vector; it is cleared before the delete so no
        /// later Dispose can delete it again.
        /// </summary>
        protected bool swigCMemOwn;
        
        /// <summary>
        /// Wraps an existing native pointer as given; cMemoryOwn decides whether this wrapper is
        /// responsible for deleting it.
        /// </summary>
        internal SearchParameterVector(IntPtr cPtr, bool cMemoryOwn) {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }
        
        /// <summary>
        /// Lets native calls accept a null vector, because null maps to a zero handle instead of
        /// throwing.
        /// </summary>
        internal static HandleRef GetHandle(SearchParameterVector obj) {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }
        
        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization; it frees
        /// an owned native vector that was not disposed explicitly.
        /// </summary>
        ~SearchParameterVector() {
            Dispose();
        }
        
        public virtual void Dispose() {
          // The lock serializes concurrent Dispose calls, so only one of them can see a non-zero
          // handle and delete the native vector.
          lock(this) {
            if(swigCPtr.Handle != IntPtr.Zero) {
              if (swigCMemOwn) {
                swigCMemOwn = false;
                NativeBindings.delete_SearchParameterVector(swigCPtr);
              }
              // The handle is zeroed even when the vector is not owned, so a non-owning wrapper
              // also stops referring to the native memory.
              swigCPtr = new HandleRef(null, IntPtr.Zero);
            }
            GC.SuppressFinalize(this);
          }
        }
        /// <summary>
        /// Chains to the parameterless constructor to create an empty owned native vector, then
        /// appends the elements in order; the foreach casts each element to ISearchParameterProxy,
        /// so an element of another type throws InvalidCastException midway and the elements before
        /// it stay added.
        /// </summary>
        public SearchParameterVector(System.Collections.ICollection c) : this() {
          if (c == null)
            throw new System.ArgumentNullException("c");
          foreach (ISearchParameterProxy element in c) {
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
        /// Goes straight to the native getitem and setitem; no bounds check is made on this side,
        /// and any native error comes back through the pending-exception check.
        /// </summary>
        public ISearchParameterProxy this[int index]  {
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
          set {
            // size() is a uint, so the comparison is done as long and any negative value is below
            // the size; it throws before the uint cast could wrap. With Count 5, setting Capacity
            // to 3 or -1 throws, while 8 reserves room for 8 elements.
            if (value < size())
              throw new System.ArgumentOutOfRangeException("Capacity");
            reserve((uint)value);
          }
        }

        public int Count {
          get {
            // The native size is a uint cast to int.
            return (int)size();
          }
        }

        public bool IsSynchronized {
          get {
            return false;
          }
        }

        public void CopyTo(ISearchParameterProxy[] array)
        {
          CopyTo(0, array, 0, this.Count);
        }

        public void CopyTo(ISearchParameterProxy[] array, int arrayIndex)
        {
          // Copies the whole vector starting at arrayIndex; the overload above uses arrayIndex 0.
          CopyTo(0, array, arrayIndex, this.Count);
        }

        public void CopyTo(int index, ISearchParameterProxy[] array, int arrayIndex, int count)
        {
          // Every argument is checked before any copying, so a rejected call writes nothing; for
          // example, index 2 with count 3 on a 4-element vector fails because 2+3 > 4.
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
          // Each slot receives a new non-owning proxy from getRangeElement for position index+i.
          for (int i=0; i<count; i++)
            array.SetValue(getRangeElement((index+i)), arrayIndex+i);
        }

        System.Collections.Generic.IEnumerator<ISearchParameterProxy> System.Collections.Generic.IEnumerable<ISearchParameterProxy>.GetEnumerator() {
          return new SearchParameterVectorEnumerator(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
          return new SearchParameterVectorEnumerator(this);
        }

        /// <summary>
        /// foreach binds to this public method and gets the concrete enumerator; the two explicit
        /// interface versions above return the same type.
        /// </summary>
        public SearchParameterVectorEnumerator GetEnumerator() {
          return new SearchParameterVectorEnumerator(this);
        }

        // Type-safe enumerator
        /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
        /// whenever the collection is modified. This has been done for changes in the size of the
        /// collection but not when one of the elements of the collection is modified as it is a bit
        /// tricky to detect unmanaged code that modifies the collection under our feet.
        public sealed class SearchParameterVectorEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<ISearchParameterProxy>
        {
          private SearchParameterVector collectionRef;
          private int currentIndex;
          /// <summary>
          /// Element read by the last successful MoveNext; it is null before the first move and
          /// after a failed move.
          /// </summary>
          private object currentObject;
          /// <summary>
          /// Count captured at construction; MoveNext and Reset compare the current Count against
          /// it to detect additions or removals.
          /// </summary>
          private int currentSize;

          /// <summary>
          /// Starts before the first element (index -1), so Current throws until MoveNext succeeds.
          /// </summary>
          public SearchParameterVectorEnumerator(SearchParameterVector collection) {
            collectionRef = collection;
            currentIndex = -1;
            currentObject = null;
            currentSize = collectionRef.Count;
          }

          // Type-safe iterator Current
          public ISearchParameterProxy Current {
            get {
              if (currentIndex == -1)
                throw new System.InvalidOperationException("Enumeration not started.");
              if (currentIndex > currentSize - 1)
                throw new System.InvalidOperationException("Enumeration finished.");
              if (currentObject == null)
                throw new System.InvalidOperationException("Collection modified.");
              return (ISearchParameterProxy)currentObject;
            }
          }

          // Type-unsafe IEnumerator.Current
          object System.Collections.IEnumerator.Current {
            get {
              return Current;
            }
          }

          /// <summary>
          /// Reads Count again on every call; if the size has changed, enumeration ends by
          /// returning false instead of throwing. After any false return no element is held, so
          /// Current throws; for example, a fourth MoveNext on a 3-element vector returns false,
          /// leaving the index at 2 with no element.
          /// </summary>
          public bool MoveNext() {
            int size = collectionRef.Count;
            bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
            if (moveOkay) {
              currentIndex++;
              // Each step is a native getitem call that returns a new non-owning proxy.
              currentObject = collectionRef[currentIndex];
            } else {
              currentObject = null;
            }
            return moveOkay;
          }

          public void Reset() {
            // The position is reset before the size check, so the enumerator is back before the
            // first element even when Reset throws.
            currentIndex = -1;
            currentObject = null;
            if (collectionRef.Count != currentSize) {
              throw new System.InvalidOperationException("Collection modified.");
            }
          }

          /// <summary>
          /// Clears only the enumerator's own state; the vector and its native memory are
          /// untouched.
          /// </summary>
          public void Dispose() {
              currentIndex = -1;
              currentObject = null;
          }
        }

        public void Clear() {
          // Each native call in this class is followed by this check: an error the native side
          // recorded is taken from ExceptionState and thrown here.
          NativeBindings.SearchParameterVector_Clear(swigCPtr);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public void Add(ISearchParameterProxy x) {
          // Only x's native pointer, obtained through ISearchParameterProxy.GetCPtr, is passed to
          // the native vector.
          NativeBindings.SearchParameterVector_Add(swigCPtr, ISearchParameterProxy.GetCPtr(x));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        /// <summary>
        /// size, capacity and reserve are the uint-based native calls behind Count and Capacity.
        /// </summary>
        private uint size() {
          uint ret = NativeBindings.SearchParameterVector_size(swigCPtr);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        private uint capacity() {
          uint ret = NativeBindings.SearchParameterVector_capacity(swigCPtr);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        private void reserve(uint n) {
          NativeBindings.SearchParameterVector_reserve(swigCPtr, n);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        /// <summary>
        /// Creates and owns a new empty native vector.
        /// </summary>
        public SearchParameterVector() : this(NativeBindings.new_SearchParameterVector__SWIG_0(), true) {
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        /// <summary>
        /// Builds a new owned native vector from other; a null other is passed as a zero handle.
        /// </summary>
        public SearchParameterVector(SearchParameterVector other) : this(NativeBindings.new_SearchParameterVector__SWIG_1(SearchParameterVector.GetHandle(other)), true) {
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        /// <summary>
        /// The int goes to native code unchanged; unlike the Capacity setter, it is not checked
        /// here.
        /// </summary>
        public SearchParameterVector(int capacity) : this(NativeBindings.new_SearchParameterVector__SWIG_2(capacity), true) {
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        private ISearchParameterProxy getRangeElement(int index) {
          IntPtr cPtr = NativeBindings.SearchParameterVector_getRangeElement(swigCPtr, index);
          // The wrapper is non-owning (false), so disposing it leaves the element under the native
          // vector's ownership; a zero pointer becomes null.
          ISearchParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterProxy(cPtr, false);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        private ISearchParameterProxy getitem(int index) {
          IntPtr cPtr = NativeBindings.SearchParameterVector_getitem(swigCPtr, index);
          // Uses the same wrapping as getRangeElement; it backs the indexer and so also the
          // enumerator.
          ISearchParameterProxy ret = (cPtr == IntPtr.Zero) ? null : new ISearchParameterProxy(cPtr, false);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        private void setitem(int index, ISearchParameterProxy val) {
          NativeBindings.SearchParameterVector_setitem(swigCPtr, index, ISearchParameterProxy.GetCPtr(val));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public void AddRange(SearchParameterVector values) {
          // A null values reaches native code as a zero handle through GetHandle.
          NativeBindings.SearchParameterVector_AddRange(swigCPtr, SearchParameterVector.GetHandle(values));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public SearchParameterVector GetRange(int index, int count) {
          IntPtr cPtr = NativeBindings.SearchParameterVector_GetRange(swigCPtr, index, count);
          // The result is wrapped as owned (true), so the caller is responsible for disposing the
          // returned vector; a zero native pointer yields null.
          SearchParameterVector ret = (cPtr == IntPtr.Zero) ? null : new SearchParameterVector(cPtr, true);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        public void Insert(int index, ISearchParameterProxy x) {
          // No index check is done on this side; what happens on a bad index is decided natively
          // and surfaced through the pending-exception check.
          NativeBindings.SearchParameterVector_Insert(swigCPtr, index, ISearchParameterProxy.GetCPtr(x));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public void InsertRange(int index, SearchParameterVector values) {
          NativeBindings.SearchParameterVector_InsertRange(swigCPtr, index, SearchParameterVector.GetHandle(values));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public void RemoveAt(int index) {
          NativeBindings.SearchParameterVector_RemoveAt(swigCPtr, index);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public void RemoveRange(int index, int count) {
          NativeBindings.SearchParameterVector_RemoveRange(swigCPtr, index, count);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        /// <summary>
        /// Static, so it needs no existing vector; as with GetRange, the native result is wrapped
        /// as an owned vector.
        /// </summary>
        public static SearchParameterVector Repeat(ISearchParameterProxy value, int count) {
          IntPtr cPtr = NativeBindings.SearchParameterVector_Repeat(ISearchParameterProxy.GetCPtr(value), count);
          SearchParameterVector ret = (cPtr == IntPtr.Zero) ? null : new SearchParameterVector(cPtr, true);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        public void Reverse() {
          NativeBindings.SearchParameterVector_Reverse__SWIG_0(swigCPtr);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public void Reverse(int index, int count) {
          NativeBindings.SearchParameterVector_Reverse__SWIG_1(swigCPtr, index, count);
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        public void SetRange(int index, SearchParameterVector values) {
          NativeBindings.SearchParameterVector_SetRange(swigCPtr, index, SearchParameterVector.GetHandle(values));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }

        /// <summary>
        /// Contains, IndexOf, LastIndexOf and Remove pass only the native pointer of value, so
        /// matching is decided by native code and .NET Equals is never called.
        /// </summary>
        public bool Contains(ISearchParameterProxy value) {
          bool ret = NativeBindings.SearchParameterVector_Contains(swigCPtr, ISearchParameterProxy.GetCPtr(value));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        public int IndexOf(ISearchParameterProxy value) {
          int ret = NativeBindings.SearchParameterVector_IndexOf(swigCPtr, ISearchParameterProxy.GetCPtr(value));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        public int LastIndexOf(ISearchParameterProxy value) {
          int ret = NativeBindings.SearchParameterVector_LastIndexOf(swigCPtr, ISearchParameterProxy.GetCPtr(value));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

        public bool Remove(ISearchParameterProxy value) {
          bool ret = NativeBindings.SearchParameterVector_Remove(swigCPtr, ISearchParameterProxy.GetCPtr(value));
          if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
          return ret;
        }

    }
}
