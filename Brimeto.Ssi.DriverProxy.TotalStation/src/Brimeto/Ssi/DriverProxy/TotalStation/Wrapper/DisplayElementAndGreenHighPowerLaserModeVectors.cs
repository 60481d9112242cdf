
/*
 * Wraps two native vectors as .NET collection types: DisplayElementVector, an editable list of
 * IDisplayElementProxy items, and GreenHighPowerLaserModeVector, a read-only sequence of
 * GreenHighPowerLaserModeProxy values. Each wrapper holds a HandleRef to a native pointer and a
 * flag that decides whether Dispose deletes the native object, and each operation forwards to a
 * NativeBindings call. After each native call the code checks NativeBindings.ExceptionState and
 * throws any pending exception, so an error recorded during the call reaches the caller. Nested
 * enumerator classes walk each vector by index through its indexer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	public class DisplayElementVector : global::System.IDisposable, global::System.Collections.IEnumerable, global::System.Collections.Generic.IList<IDisplayElementProxy>, global::System.Collections.Generic.ICollection<IDisplayElementProxy>, global::System.Collections.Generic.IEnumerable<IDisplayElementProxy>
	{
		/// <summary>
		/// Wraps an existing native pointer; cMemoryOwn decides whether Dispose deletes it. Passing
		/// this into the HandleRef keeps the wrapper from being collected while a native call that
		/// uses the handle is still running.
		/// </summary>
		internal DisplayElementVector(global::System.IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
		}

		internal static global::System.Runtime.InteropServices.HandleRef GetNativeHandle(DisplayElementVector obj)
		{
			// A null vector becomes a zero handle, so the native side receives a null pointer
			// rather than a NullReferenceException being thrown here; the copy constructor and the
			// range methods rely on this.
			return obj?.swigCPtr ?? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
		}

		~DisplayElementVector()
		{
			// Reuses Dispose so that an owning wrapper that was never disposed still releases its
			// native vector.
			Dispose();
		}

		public virtual void Dispose()
		{
			lock (this)
			{
				if (swigCPtr.Handle != global::System.IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						// Ownership is cleared before the delete call and the handle is zeroed
						// afterwards, so a second Dispose, or the finalizer after an explicit
						// Dispose, finds a zero handle and does nothing. A non-owning wrapper only
						// forgets its pointer.
						swigCMemOwn = false;
						NativeBindings.DeleteDisplayElementVector(swigCPtr);
					}
					swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
				}
				global::System.GC.SuppressFinalize(this);
			}
		}

		public DisplayElementVector(global::System.Collections.ICollection c)
			: this()
		{
			if (c == null)
			{
				throw new global::System.ArgumentNullException("c");
			}
			foreach (IDisplayElementProxy current in c)
			{
				Add(current);
			}
		}

		public bool IsFixedSize => false;

		public bool IsReadOnly => false;

		public IDisplayElementProxy this[int index]
		{
			get
			{
				return GetItem(index);
			}
			set
			{
				SetItem(index, value);
			}
		}

		public int Capacity
		{
			get
			{
				return (int)GetCapacity();
			}
			set
			{
				// The int is compared with the uint size after both are widened to long, so
				// negatives are rejected too. Example with 3 elements: value 2 or -1 throws, value
				// 10 calls Reserve(10), and the cast to uint is only reached for non-negative
				// values.
				if (value < GetSize())
				{
					throw new global::System.ArgumentOutOfRangeException("Capacity");
				}
				Reserve((uint)value);
			}
		}

		/// <summary>
		/// The native size is unsigned and is cast to int here.
		/// </summary>
		public int Count => (int)GetSize();

		public bool IsSynchronized => false;

		public void CopyTo(IDisplayElementProxy[] array)
		{
			// Both short overloads copy the whole vector starting at element 0.
			CopyTo(0, array, 0, Count);
		}

		public void CopyTo(IDisplayElementProxy[] array, int arrayIndex)
		{
			CopyTo(0, array, arrayIndex, Count);
		}

		public void CopyTo(int index, IDisplayElementProxy[] array, int arrayIndex, int count)
		{
			// All checks run before anything is written, so a rejected request leaves the array
			// unchanged.
			if (array == null)
			{
				throw new global::System.ArgumentNullException("array");
			}
			if (index < 0)
			{
				throw new global::System.ArgumentOutOfRangeException("index", "Value is less than zero");
			}
			if (arrayIndex < 0)
			{
				throw new global::System.ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
			}
			if (count < 0)
			{
				throw new global::System.ArgumentOutOfRangeException("count", "Value is less than zero");
			}
			if (array.Rank > 1)
			{
				throw new global::System.ArgumentException("Multi dimensional array.", "array");
			}
			// Example with Count 5: index 3 and count 3 gives 6 > 5 and throws; index 3 and count
			// 2 fills array[arrayIndex] and array[arrayIndex + 1] from elements 3 and 4.
			if (index + count > Count || arrayIndex + count > array.Length)
			{
				throw new global::System.ArgumentException("Number of elements to copy is too large.");
			}
			for (int i = 0; i < count; i++)
			{
				// Elements are read through GetItemCopy, not through the indexer.
				array.SetValue(GetItemCopy(index + i), arrayIndex + i);
			}
		}

		global::System.Collections.Generic.IEnumerator<IDisplayElementProxy> global::System.Collections.Generic.IEnumerable<IDisplayElementProxy>.GetEnumerator()
		{
			return new DisplayElementVectorEnumerator(this);
		}

		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return new DisplayElementVectorEnumerator(this);
		}

		/// <summary>
		/// Returning the concrete enumerator type lets foreach over a DisplayElementVector variable
		/// bind to it directly; the two explicit interface versions above serve callers that only
		/// see IEnumerable.
		/// </summary>
		public DisplayElementVectorEnumerator GetEnumerator()
		{
			return new DisplayElementVectorEnumerator(this);
		}

		public void Clear()
		{
			NativeBindings.DisplayElementVector_Clear(swigCPtr);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public void Add(IDisplayElementProxy x)
		{
			// The item is passed to native code as its own pointer, obtained through
			// IDisplayElementProxy.GetCPtr.
			NativeBindings.DisplayElementVector_Add(swigCPtr, IDisplayElementProxy.GetCPtr(x));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		private uint GetSize()
		{
			// Backs Count and the Capacity setter's check.
			uint result = NativeBindings.DisplayElementVector_Size(swigCPtr);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		private uint GetCapacity()
		{
			uint result = NativeBindings.DisplayElementVector_Capacity(swigCPtr);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		private void Reserve(uint n)
		{
			NativeBindings.DisplayElementVector_Reserve(swigCPtr, n);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public DisplayElementVector()
			: this(NativeBindings.NewDisplayElementVector(), cMemoryOwn: true)
		{
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public DisplayElementVector(DisplayElementVector other)
			: this(NativeBindings.NewDisplayElementVectorCopy(GetNativeHandle(other)), cMemoryOwn: true)
		{
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public DisplayElementVector(int capacity)
			: this(NativeBindings.NewDisplayElementVectorWithCapacity(capacity), cMemoryOwn: true)
		{
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		private IDisplayElementProxy GetItemCopy(int index)
		{
			global::System.IntPtr cPtr = NativeBindings.DisplayElementVector_GetItemCopy(swigCPtr, index);
			// A zero pointer yields null. The wrapper is built with false as its second argument,
			// unlike GetRange and Repeat, which build vectors that own their native memory; CopyTo
			// is the only caller.
			IDisplayElementProxy result = ((cPtr != global::System.IntPtr.Zero) ? new IDisplayElementProxy(cPtr, false) : null);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		private IDisplayElementProxy GetItem(int index)
		{
			// Backs the indexer getter, which the enumerator also uses; a zero pointer yields
			// null.
			global::System.IntPtr cPtr = NativeBindings.DisplayElementVector_GetItem(swigCPtr, index);
			IDisplayElementProxy result = ((cPtr != global::System.IntPtr.Zero) ? new IDisplayElementProxy(cPtr, false) : null);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		private void SetItem(int index, IDisplayElementProxy val)
		{
			NativeBindings.DisplayElementVector_SetItem(swigCPtr, index, IDisplayElementProxy.GetCPtr(val));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public void AddRange(DisplayElementVector values)
		{
			// The source vector goes through GetNativeHandle, so a null argument reaches native
			// code as a zero handle; InsertRange and SetRange do the same.
			NativeBindings.DisplayElementVector_AddRange(swigCPtr, GetNativeHandle(values));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public DisplayElementVector GetRange(int index, int count)
		{
			global::System.IntPtr cPtr = NativeBindings.DisplayElementVector_GetRange(swigCPtr, index, count);
			// The result is an owning vector, deleted by its own Dispose or finalizer; a zero
			// pointer from native code gives null.
			DisplayElementVector result = ((cPtr != global::System.IntPtr.Zero) ? new DisplayElementVector(cPtr, cMemoryOwn: true) : null);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		public void Insert(int index, IDisplayElementProxy x)
		{
			NativeBindings.DisplayElementVector_Insert(swigCPtr, index, IDisplayElementProxy.GetCPtr(x));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public void InsertRange(int index, DisplayElementVector values)
		{
			NativeBindings.DisplayElementVector_InsertRange(swigCPtr, index, GetNativeHandle(values));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		/// <summary>
		/// No index checks are made in this wrapper; RemoveAt, RemoveRange, Insert and the other
		/// index-taking methods rely on the pending-exception check to report a failed native call.
		/// </summary>
		public void RemoveAt(int index)
		{
			NativeBindings.DisplayElementVector_RemoveAt(swigCPtr, index);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public void RemoveRange(int index, int count)
		{
			NativeBindings.DisplayElementVector_RemoveRange(swigCPtr, index, count);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public static DisplayElementVector Repeat(IDisplayElementProxy value, int count)
		{
			// Static, so no existing vector is involved; the value's pointer is passed once with
			// the count and a new owning vector is returned.
			global::System.IntPtr cPtr = NativeBindings.DisplayElementVector_Repeat(IDisplayElementProxy.GetCPtr(value), count);
			DisplayElementVector result = ((cPtr != global::System.IntPtr.Zero) ? new DisplayElementVector(cPtr, cMemoryOwn: true) : null);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		public void Reverse()
		{
			NativeBindings.DisplayElementVector_Reverse(swigCPtr);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public void Reverse(int index, int count)
		{
			// The two-argument overload forwards to a separate native range call, not to the
			// whole-vector Reverse above.
			NativeBindings.DisplayElementVector_ReverseRange(swigCPtr, index, count);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public void SetRange(int index, DisplayElementVector values)
		{
			NativeBindings.DisplayElementVector_SetRange(swigCPtr, index, GetNativeHandle(values));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		public bool Contains(IDisplayElementProxy value)
		{
			// The match is decided by the native call from the item's pointer; IndexOf,
			// LastIndexOf and Remove work the same way.
			bool result = NativeBindings.DisplayElementVector_Contains(swigCPtr, IDisplayElementProxy.GetCPtr(value));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		public int IndexOf(IDisplayElementProxy value)
		{
			int result = NativeBindings.DisplayElementVector_IndexOf(swigCPtr, IDisplayElementProxy.GetCPtr(value));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		public int LastIndexOf(IDisplayElementProxy value)
		{
			int result = NativeBindings.DisplayElementVector_LastIndexOf(swigCPtr, IDisplayElementProxy.GetCPtr(value));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		public bool Remove(IDisplayElementProxy value)
		{
			bool result = NativeBindings.DisplayElementVector_Remove(swigCPtr, IDisplayElementProxy.GetCPtr(value));
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		/// <summary>
		/// Detects modification only by comparing the live Count with the size taken at creation,
		/// so a change that keeps the count, such as assigning through the indexer, is not noticed.
		/// </summary>
		public sealed class DisplayElementVectorEnumerator : global::System.Collections.IEnumerator, global::System.Collections.Generic.IEnumerator<IDisplayElementProxy>, global::System.IDisposable
		{
			private readonly DisplayElementVector collectionRef;

			private int currentIndex;

			private object currentObject;

			private readonly int currentSize;

			public DisplayElementVectorEnumerator(DisplayElementVector collection)
			{
				collectionRef = collection;
				currentIndex = -1;
				currentObject = null;
				// Snapshot that MoveNext and Current compare against.
				currentSize = collectionRef.Count;
			}

			public IDisplayElementProxy Current
			{
				get
				{
					// The checks run in order: not started, past the snapshot end, then a null
					// currentObject, which MoveNext leaves behind when it stops on a size change.
					if (currentIndex == -1)
					{
						throw new global::System.InvalidOperationException("Enumeration not started.");
					}
					if (currentIndex > currentSize - 1)
					{
						throw new global::System.InvalidOperationException("Enumeration finished.");
					}
					if (currentObject == null)
					{
						throw new global::System.InvalidOperationException("Collection modified.");
					}
					return (IDisplayElementProxy)currentObject;
				}
			}

			object global::System.Collections.IEnumerator.Current => Current;

			public bool MoveNext()
			{
				int count = collectionRef.Count;
				// Trace with 3 elements: calls one to three move to indexes 0, 1 and 2; the fourth
				// sees 3 < 3 fail and returns false. If the count changes to 4 midway, the check
				// count == currentSize fails and enumeration stops early.
				bool flag = currentIndex + 1 < count && count == currentSize;
				if (flag)
				{
					currentIndex++;
					currentObject = collectionRef[currentIndex];
					return flag;
				}
				currentObject = null;
				return flag;
			}

			public void Reset()
			{
				// Position is cleared before the size check, so even when Reset throws the
				// enumerator is back before the first element.
				currentIndex = -1;
				currentObject = null;
				if (collectionRef.Count != currentSize)
				{
					throw new global::System.InvalidOperationException("Collection modified.");
				}
			}

			public void Dispose()
			{
				// Only resets position; the enumerator holds no native resources of its own.
				currentIndex = -1;
				currentObject = null;
			}
		}

		private global::System.Runtime.InteropServices.HandleRef swigCPtr;

		protected bool swigCMemOwn;
	}

	/// <summary>
	/// Read-only wrapper: it exposes size, indexed read and enumeration, with the same ownership
	/// and Dispose rules as DisplayElementVector.
	/// </summary>
	public class GreenHighPowerLaserModeVector : global::System.Collections.Generic.IEnumerable<GreenHighPowerLaserModeProxy>, global::System.Collections.IEnumerable
	{
		internal GreenHighPowerLaserModeVector(global::System.IntPtr cPtr, bool cMemoryOwn)
		{
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
		}

		internal static global::System.Runtime.InteropServices.HandleRef GetNativeHandle(GreenHighPowerLaserModeVector obj)
		{
			return obj?.swigCPtr ?? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
		}

		~GreenHighPowerLaserModeVector()
		{
			Dispose();
		}

		public virtual void Dispose()
		{
			lock (this)
			{
				if (swigCPtr.Handle != global::System.IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						NativeBindings.DeleteGreenHighPowerLaserModeVector(swigCPtr);
					}
					swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
				}
				global::System.GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Forwards straight to getitem; no bounds check is made on this side.
		/// </summary>
		public GreenHighPowerLaserModeProxy this[int index] => getitem(index);

		public int Count => (int)GetSize();

		global::System.Collections.Generic.IEnumerator<GreenHighPowerLaserModeProxy> global::System.Collections.Generic.IEnumerable<GreenHighPowerLaserModeProxy>.GetEnumerator()
		{
			return new GreenHighPowerLaserModeVectorEnumerator(this);
		}

		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return new GreenHighPowerLaserModeVectorEnumerator(this);
		}

		public GreenHighPowerLaserModeVectorEnumerator GetEnumerator()
		{
			return new GreenHighPowerLaserModeVectorEnumerator(this);
		}

		public uint GetSize()
		{
			// Public here, unlike the private GetSize of DisplayElementVector; Count casts its
			// result to int.
			uint result = NativeBindings.GreenHighPowerLaserModeVector_Size(swigCPtr);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return result;
		}

		public GreenHighPowerLaserModeProxy getitem(int index)
		{
			// The native call returns an int, which is cast to GreenHighPowerLaserModeProxy before
			// returning.
			int result = NativeBindings.GreenHighPowerLaserModeVector_GetItem(swigCPtr, index);
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
			return (GreenHighPowerLaserModeProxy)result;
		}

		public GreenHighPowerLaserModeVector()
			: this(NativeBindings.NewGreenHighPowerLaserModeVector(), cMemoryOwn: true)
		{
			if (NativeBindings.ExceptionState.HasPendingException)
			{
				throw NativeBindings.ExceptionState.TakePendingException();
			}
		}

		/// <summary>
		/// Takes no size snapshot: MoveNext and Current read the live Count each time, so a change
		/// in size is not reported as a modification.
		/// </summary>
		public sealed class GreenHighPowerLaserModeVectorEnumerator : global::System.Collections.Generic.IEnumerator<GreenHighPowerLaserModeProxy>, global::System.IDisposable, global::System.Collections.IEnumerator
		{
			private readonly GreenHighPowerLaserModeVector collectionRef;

			private int currentIndex;

			private object currentObject;

			public GreenHighPowerLaserModeVectorEnumerator(GreenHighPowerLaserModeVector collection)
			{
				collectionRef = collection;
				currentIndex = -1;
				currentObject = null;
			}

			public GreenHighPowerLaserModeProxy Current
			{
				get
				{
					if (currentIndex == -1)
					{
						throw new global::System.InvalidOperationException("Enumeration not started.");
					}
					if (currentIndex > collectionRef.Count - 1)
					{
						throw new global::System.InvalidOperationException("Enumeration finished.");
					}
					return (GreenHighPowerLaserModeProxy)currentObject;
				}
			}

			object global::System.Collections.IEnumerator.Current => Current;

			public bool MoveNext()
			{
				int count = collectionRef.Count;
				// Trace with 2 elements: the first two calls move to indexes 0 and 1, the third
				// finds 2 < 2 false and returns false without touching currentObject.
				bool flag = currentIndex + 1 < count;
				if (flag)
				{
					currentIndex++;
					currentObject = collectionRef[currentIndex];
				}
				return flag;
			}

			public void Reset()
			{
				// Returns to before the first element; unlike the other enumerator it never
				// throws.
				currentIndex = -1;
				currentObject = null;
			}

			public void Dispose()
			{
				currentIndex = -1;
				currentObject = null;
			}
		}

		private global::System.Runtime.InteropServices.HandleRef swigCPtr;

		protected bool swigCMemOwn;
	}
}
