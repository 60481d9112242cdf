/*
 * Presents a native vector of white-balance types as a read-only .NET collection. Count and the
 * indexer call the native size and getitem functions on every access, and the nested enumerator
 * walks indices 0 to Count-1 through them. Ownership and disposal follow the same pattern as the
 * other wrappers: the native vector is deleted only if this object owns it. Each native call
 * checks VisionNative for a pending exception and throws it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{
    public class WhiteBalanceTypeVector : IEnumerable<WhiteBalanceTypeProxy>
    {
        private HandleRef swigCPtr;
        protected bool swigCMemOwn;

        internal WhiteBalanceTypeVector(IntPtr cPtr, bool cMemoryOwn)
        {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        /// <summary>
        /// A null argument yields a zero handle for native calls.
        /// </summary>
        internal static HandleRef GetCPtr(WhiteBalanceTypeVector obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        ~WhiteBalanceTypeVector()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            lock (this)
            {
                // A zero handle marks a vector that is already disposed, which makes repeated
                // Dispose calls harmless.
                if (swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        VisionNative.CSharp_delete_WhiteBalanceTypeVector(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Nothing is cached: each read goes to native code, and a bad index comes back as a
        /// pending exception from getitem.
        /// </summary>
        public WhiteBalanceTypeProxy this[int index] => getitem(index);

        public int Count => (int)size();

        IEnumerator<WhiteBalanceTypeProxy> IEnumerable<WhiteBalanceTypeProxy>.GetEnumerator()
        {
            return new WhiteBalanceTypeVectorEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new WhiteBalanceTypeVectorEnumerator(this);
        }

        /// <summary>
        /// This public overload returns the concrete enumerator type, so foreach binds to it
        /// without going through the interface.
        /// </summary>
        public WhiteBalanceTypeVectorEnumerator GetEnumerator()
        {
            return new WhiteBalanceTypeVectorEnumerator(this);
        }

        public uint size()
        {
            uint result = VisionNative.CSharp_WhiteBalanceTypeVector_size(swigCPtr);
            if (VisionNative.PendingExceptionHelper.HasPendingException)
            {
                throw VisionNative.PendingExceptionHelper.TakePendingException();
            }

            return result;
        }

        public WhiteBalanceTypeProxy getitem(int index)
        {
            int num = VisionNative.CSharp_WhiteBalanceTypeVector_getitem(swigCPtr, index);
            if (VisionNative.PendingExceptionHelper.HasPendingException)
            {
                throw VisionNative.PendingExceptionHelper.TakePendingException();
            }

            // The native int is cast straight to the enum, with no check that it names a defined
            // member.
            return (WhiteBalanceTypeProxy)num;
        }

        public WhiteBalanceTypeVector()
            : this(VisionNative.CSharp_new_WhiteBalanceTypeVector(), cMemoryOwn: true)
        {
            if (VisionNative.PendingExceptionHelper.HasPendingException)
            {
                throw VisionNative.PendingExceptionHelper.TakePendingException();
            }
        }

        public sealed class WhiteBalanceTypeVectorEnumerator : IEnumerator<WhiteBalanceTypeProxy>, IDisposable, IEnumerator
        {
            private WhiteBalanceTypeVector collectionRef;
            /// <summary>
            /// -1 means MoveNext has not yet been called, or Reset or Dispose was called.
            /// </summary>
            private int currentIndex;
            /// <summary>
            /// This holds the item fetched by MoveNext, so reading Current makes no native call.
            /// </summary>
            private object currentObject;

            public WhiteBalanceTypeVectorEnumerator(WhiteBalanceTypeVector collection)
            {
                collectionRef = collection;
                currentIndex = -1;
                currentObject = null;
            }

            public WhiteBalanceTypeProxy Current
            {
                get
                {
                    if (currentIndex == -1)
                    {
                        throw new InvalidOperationException("Enumeration not started.");
                    }

                    // This compares against the live Count, so if the native vector shrank,
                    // Current reports the enumeration as finished.
                    if (currentIndex > collectionRef.Count - 1)
                    {
                        throw new InvalidOperationException("Enumeration finished.");
                    }

                    return (WhiteBalanceTypeProxy)currentObject;
                }
            }

            object IEnumerator.Current => Current;

            public bool MoveNext()
            {
                // Count is re-read on every step. For size 3, indices 0, 1 and 2 are visited, then
                // 3 < 3 fails and the index stays at 2.
                int size = collectionRef.Count;
                bool hasNext = currentIndex + 1 < size;
                if (hasNext)
                {
                    currentIndex++;
                    currentObject = collectionRef[currentIndex];
                }

                return hasNext;
            }

            public void Reset()
            {
                currentIndex = -1;
                currentObject = null;
            }

            public void Dispose()
            {
                // This only resets the position; the collection and its native vector are left
                // untouched.
                currentIndex = -1;
                currentObject = null;
            }
        }
    }
}
