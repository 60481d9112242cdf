/*
 * Presents a native vector of capture-parameter proxies as a mutable .NET list, reaching the
 * native data only through an opaque handle. Each list operation forwards to a VisionNative entry
 * point and then checks PendingExceptionHelper, rethrowing any exception the native side left
 * pending before a result is returned. Reads wrap native element pointers in proxies created
 * without ownership. Vectors made by the constructors, GetRange and Repeat own their native
 * storage, which Dispose or the finalizer releases once. The nested enumerator snapshots the
 * element count and stops when the count changes.
 */
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{

    /// <summary>
    /// Implements the generic IList contract, so callers can use it wherever a list of
    /// ICaptureParameterProxy is expected, while every member works on native memory.
    /// </summary>
    public class ICaptureParameterVector : global::System.IDisposable, global::System.Collections.IEnumerable, global::System.Collections.Generic.IList<ICaptureParameterProxy>, global::System.Collections.Generic.ICollection<ICaptureParameterProxy>, global::System.Collections.Generic.IEnumerable<ICaptureParameterProxy>
    {
        /// <summary>
        /// Handle to the native vector; it becomes a zero handle after Dispose, and native calls
        /// made after that receive the zero handle.
        /// </summary>
        private HandleRef oh;
        /// <summary>
        /// True when this wrapper must delete the native vector on disposal; wrappers built over
        /// borrowed pointers pass false and never delete it.
        /// </summary>
        protected bool swigCMemOwn;

        /// <summary>
        /// Wraps an existing native pointer without calling native code; the ownership flag decides
        /// whether disposal deletes it.
        /// </summary>
        internal ICaptureParameterVector(global::System.IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            oh = new HandleRef(this, cPtr);
        }

        /// <summary>
        /// Lets native calls accept a possibly null vector argument: null maps to a zero handle
        /// instead of throwing, as used by the copy constructor, AddRange, InsertRange and
        /// SetRange.
        /// </summary>
        internal static HandleRef GetHandle(ICaptureParameterVector obj)
        {
            return ((object)obj) == null ? new HandleRef(null, global::System.IntPtr.Zero) : obj.oh;
        }

        /// <summary>
        /// Runs Dispose when the wrapper is collected, so an owned native vector is still freed if
        /// Dispose was never called.
        /// </summary>
        ~ICaptureParameterVector()
        {
            Dispose();
        }

        /// <summary>
        /// Locks on the instance so that an explicit Dispose and the finalizer cannot both delete
        /// the native vector.
        /// </summary>
        public virtual void Dispose()
        {
            lock(this)
            {
                if(oh.Handle != global::System.IntPtr.Zero)
                {
                    // The flag is cleared before the delete, so any repeated call finds it false
                    // and never deletes a second time.
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        VisionNative.CSharp_delete_ICaptureParameterVector(oh);
                    }
                    // Zeroing the handle makes later Dispose calls skip the whole block, even for
                    // non-owning wrappers.
                    oh = new HandleRef(null, global::System.IntPtr.Zero);
                }
                // After disposal the finalizer has nothing left to do, so it is suppressed.
                global::System.GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor to allocate an empty native vector, then appends
        /// each element in enumeration order.
        /// </summary>
        public ICaptureParameterVector(global::System.Collections.ICollection c) : 
                this()
        {
            if (c == null)
                throw new global::System.ArgumentNullException("c");
            // The foreach casts every element, so a collection holding anything other than
            // ICaptureParameterProxy throws InvalidCastException partway through, leaving the
            // earlier elements already added.
            foreach (ICaptureParameterProxy element in c)
            {
                this.Add(element);
            }
        }

        /// <summary>
        /// Size and contents can both change through Add, Insert, Remove and the indexer setter.
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Both accessors go straight to the native getitem and setitem; a native null pointer
        /// comes back as a null proxy.
        /// </summary>
        public ICaptureParameterProxy this[int index]
        {
            get
            {
                return getitem(index);
            }
            set
            {
                setitem(index, value);
            }
        }

        /// <summary>
        /// Reading converts the native unsigned capacity to int; writing reserves native storage.
        /// </summary>
        public int Capacity
        {
            get
            {
                return (int)capacity();
            }
            set
            {
                // The int-to-uint comparison is done as long, so any negative value is also
                // rejected; for example, with 3 elements, setting 2 or -1 throws and setting 10
                // reserves.
                if (value < size())
                    throw new global::System.ArgumentOutOfRangeException("Capacity");
                reserve((uint)value);
            }
        }

        /// <summary>
        /// Each read is a native call, so loops that test Count repeatedly pay that cost every
        /// iteration.
        /// </summary>
        public int Count
        {
            get
            {
                return (int)size();
            }
        }

        /// <summary>
        /// Only Dispose takes a lock; list operations do no synchronisation of their own.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Copies every element to the start of the array.
        /// </summary>
        public void CopyTo(ICaptureParameterProxy[] array)
        {
            CopyTo(0, array, 0, this.Count);
        }

        public void CopyTo(ICaptureParameterProxy[] array, int arrayIndex)
        {
            CopyTo(0, array, arrayIndex, this.Count);
        }

        /// <summary>
        /// Validates every argument before copying anything, so a failed check leaves the target
        /// array untouched.
        /// </summary>
        public void CopyTo(int index, ICaptureParameterProxy[] array, int arrayIndex, int count)
        {
            if (array == null)
                throw new global::System.ArgumentNullException("array");
            if (index < 0)
                throw new global::System.ArgumentOutOfRangeException("index", "Value is less than zero");
            if (arrayIndex < 0)
                throw new global::System.ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
            if (count < 0)
                throw new global::System.ArgumentOutOfRangeException("count", "Value is less than zero");
            if (array.Rank > 1)
                throw new global::System.ArgumentException("Multi dimensional array.", "array");
            // Both the source and target ranges must fit; for example, with Count 5, index 2 and
            // count 4 throws because 2 + 4 exceeds 5.
            if (index + count > this.Count || arrayIndex + count > array.Length)
                throw new global::System.ArgumentException("Number of elements to copy is too large.");
            // Elements come from getitemcopy rather than the indexer, and are stored with SetValue
            // at consecutive target positions.
            for (int i = 0; i < count; i++)
                array.SetValue(getitemcopy(index + i), arrayIndex + i);
        }

        global::System.Collections.Generic.IEnumerator<ICaptureParameterProxy> global::System.Collections.Generic.IEnumerable<ICaptureParameterProxy>.GetEnumerator()
        {
            return new ICaptureParameterVectorEnumerator(this);
        }

        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return new ICaptureParameterVectorEnumerator(this);
        }

        /// <summary>
        /// A foreach over a variable of this class binds to this public overload and gets the
        /// concrete enumerator type.
        /// </summary>
        public ICaptureParameterVectorEnumerator GetEnumerator()
        {
            return new ICaptureParameterVectorEnumerator(this);
        }


        // Type-safe enumerator
        /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
        /// whenever the collection is modified. This has been done for changes in the size of the
        /// collection but not when one of the elements of the collection is modified as it is a bit
        /// tricky to detect unmanaged code that modifies the collection under our feet.
        public sealed class ICaptureParameterVectorEnumerator : global::System.Collections.IEnumerator, global::System.Collections.Generic.IEnumerator<ICaptureParameterProxy>
        {
            /// <summary>
            /// The vector being enumerated; each step reads it again through its indexer.
            /// </summary>
            private ICaptureParameterVector collectionRef;
            /// <summary>
            /// Starts at -1, meaning MoveNext has not yet been called.
            /// </summary>
            private int currentIndex;
            /// <summary>
            /// Holds the element from the last successful MoveNext; it is null once a move fails.
            /// </summary>
            private object currentObject;
            /// <summary>
            /// Count captured at construction or Reset; a different live count ends enumeration.
            /// </summary>
            private int currentSize;

            /// <summary>
            /// Takes the count immediately, so changes in size made before the first MoveNext also
            /// stop enumeration.
            /// </summary>
            public ICaptureParameterVectorEnumerator(ICaptureParameterVector collection)
            {
                collectionRef = collection;
                currentIndex = -1;
                currentObject = null;
                currentSize = collectionRef.Count;
            }

            // Type-safe iterator Current
            public ICaptureParameterProxy Current
            {
                get
                {
                    if (currentIndex == -1)
                        throw new global::System.InvalidOperationException("Enumeration not started.");
                    if (currentIndex > currentSize - 1)
                        throw new global::System.InvalidOperationException("Enumeration finished.");
                    if (currentObject == null)
                        throw new global::System.InvalidOperationException("Collection modified.");
                    return (ICaptureParameterProxy)currentObject;
                }
            }

            // Type-unsafe IEnumerator.Current
            object global::System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            /// <summary>
            /// Reads the live count on every step and compares it with the snapshot.
            /// </summary>
            public bool MoveNext()
            {
                int size = collectionRef.Count;
                // Advancing needs both a next index inside the current size and an unchanged size;
                // for example, with a snapshot of 3 and currentIndex 2, 3 < 3 fails and false is
                // returned.
                bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
                if (moveOkay)
                {
                    currentIndex++;
                    currentObject = collectionRef[currentIndex];
                }
                else
                {
                    // Clearing the element makes a later Current throw instead of returning a
                    // stale value.
                    currentObject = null;
                }
                return moveOkay;
            }

            /// <summary>
            /// Takes a new count snapshot, so an enumerator stopped by a size change can start over
            /// against the new size.
            /// </summary>
            public void Reset()
            {
                currentIndex = -1;
                currentObject = null;
                currentSize = collectionRef.Count;
            }

            /// <summary>
            /// Holds no native resource; it only resets its position so Current throws afterwards.
            /// </summary>
            public void Dispose()
            {
                currentIndex = -1;
                currentObject = null;
            }
        }

        /// <summary>
        /// Empties the native vector.
        /// </summary>
        public void Clear()
        {
            VisionNative.CSharp_ICaptureParameterVector_Clear(oh);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Appends the native pointer of x; a null x is passed as a zero pointer.
        /// </summary>
        public void Add(ICaptureParameterProxy x)
        {
            VisionNative.CSharp_ICaptureParameterVector_Add(oh, ICaptureParameterProxy.GetCPtr(x));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Raw native element count; public members convert it to int.
        /// </summary>
        private uint size() {
            uint ret = VisionNative.CSharp_ICaptureParameterVector_size(oh);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        private uint capacity() {
            uint ret = VisionNative.CSharp_ICaptureParameterVector_capacity(oh);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        private void reserve(uint n) {
            VisionNative.CSharp_ICaptureParameterVector_reserve(oh, n);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }
  
        /// <summary>
        /// Allocates an empty native vector that this wrapper owns.
        /// </summary>
        public ICaptureParameterVector() : this(VisionNative.CSharp_new_ICaptureParameterVector__SWIG_0(), true) {
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Builds an owned native vector from another one; a null argument reaches native code as a
        /// zero handle.
        /// </summary>
        public ICaptureParameterVector(ICaptureParameterVector other) : this(VisionNative.CSharp_new_ICaptureParameterVector__SWIG_1(ICaptureParameterVector.GetHandle(other)), true) {
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Passes the requested capacity to native code; the wrapper owns the result.
        /// </summary>
        public ICaptureParameterVector(int capacity) : this(VisionNative.CSharp_new_ICaptureParameterVector__SWIG_2(capacity), true) {
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Wraps the returned pointer without ownership; the pending-exception check runs after
        /// wrapping, so a native failure still throws rather than returning the proxy.
        /// </summary>
        private ICaptureParameterProxy getitemcopy(int index) {
            global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterVector_getitemcopy(oh, index);
            ICaptureParameterProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterProxy(cPtr, false);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        /// <summary>
        /// Also builds a non-owning proxy, so disposing it does not delete the element on this
        /// wrapper's behalf.
        /// </summary>
        private ICaptureParameterProxy getitem(int index) {
            global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterVector_getitem(oh, index);
            ICaptureParameterProxy ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterProxy(cPtr, false);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        /// <summary>
        /// Stores the native pointer of val at index.
        /// </summary>
        private void setitem(int index, ICaptureParameterProxy val) {
            VisionNative.CSharp_ICaptureParameterVector_setitem(oh, index, ICaptureParameterProxy.GetCPtr(val));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Appends the contents of values; a null argument is sent as a zero handle.
        /// </summary>
        public void AddRange(ICaptureParameterVector values) {
            VisionNative.CSharp_ICaptureParameterVector_AddRange(oh, ICaptureParameterVector.GetHandle(values));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Returns a new wrapper that owns the native vector built for the range, or null if native
        /// code returns no pointer.
        /// </summary>
        public ICaptureParameterVector GetRange(int index, int count) {
            global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterVector_GetRange(oh, index, count);
            ICaptureParameterVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterVector(cPtr, true);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        /// <summary>
        /// Inserts the native pointer of x before index.
        /// </summary>
        public void Insert(int index, ICaptureParameterProxy x) {
            VisionNative.CSharp_ICaptureParameterVector_Insert(oh, index, ICaptureParameterProxy.GetCPtr(x));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        public void InsertRange(int index, ICaptureParameterVector values) {
            VisionNative.CSharp_ICaptureParameterVector_InsertRange(oh, index, ICaptureParameterVector.GetHandle(values));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Removes one element by position.
        /// </summary>
        public void RemoveAt(int index) {
            VisionNative.CSharp_ICaptureParameterVector_RemoveAt(oh, index);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Removes count elements starting at index.
        /// </summary>
        public void RemoveRange(int index, int count) {
            VisionNative.CSharp_ICaptureParameterVector_RemoveRange(oh, index, count);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Static factory: the returned vector owns its native storage and is null when native code
        /// returns a zero pointer.
        /// </summary>
        public static ICaptureParameterVector Repeat(ICaptureParameterProxy value, int count) {
            global::System.IntPtr cPtr = VisionNative.CSharp_ICaptureParameterVector_Repeat(ICaptureParameterProxy.GetCPtr(value), count);
            ICaptureParameterVector ret = (cPtr == global::System.IntPtr.Zero) ? null : new ICaptureParameterVector(cPtr, true);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        /// <summary>
        /// Reverses the whole vector in place.
        /// </summary>
        public void Reverse() {
            VisionNative.CSharp_ICaptureParameterVector_Reverse__SWIG_0(oh);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Reverses only count elements starting at index.
        /// </summary>
        public void Reverse(int index, int count) {
            VisionNative.CSharp_ICaptureParameterVector_Reverse__SWIG_1(oh, index, count);
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Overwrites elements starting at index with the contents of values.
        /// </summary>
        public void SetRange(int index, ICaptureParameterVector values) {
            VisionNative.CSharp_ICaptureParameterVector_SetRange(oh, index, ICaptureParameterVector.GetHandle(values));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
        }

        /// <summary>
        /// Searches by the native pointer of value, so a null value is searched for as a zero
        /// pointer.
        /// </summary>
        public bool Contains(ICaptureParameterProxy value) {
            bool ret = VisionNative.CSharp_ICaptureParameterVector_Contains(oh, ICaptureParameterProxy.GetCPtr(value));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        /// <summary>
        /// Returns the native result unchanged, whatever value it uses when nothing is found.
        /// </summary>
        public int IndexOf(ICaptureParameterProxy value) {
            int ret = VisionNative.CSharp_ICaptureParameterVector_IndexOf(oh, ICaptureParameterProxy.GetCPtr(value));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        public int LastIndexOf(ICaptureParameterProxy value) {
            int ret = VisionNative.CSharp_ICaptureParameterVector_LastIndexOf(oh, ICaptureParameterProxy.GetCPtr(value));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

        /// <summary>
        /// Reports whether native code removed an element matching value's native pointer.
        /// </summary>
        public bool Remove(ICaptureParameterProxy value) {
            bool ret = VisionNative.CSharp_ICaptureParameterVector_Remove(oh, ICaptureParameterProxy.GetCPtr(value));
            if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
            return ret;
        }

    }

}
