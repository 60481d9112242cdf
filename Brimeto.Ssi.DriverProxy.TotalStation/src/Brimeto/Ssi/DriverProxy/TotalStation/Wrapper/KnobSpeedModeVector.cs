/*
 * Exposes a native vector of KnobSpeedModeProxy values as a read-only C# enumerable. Every Count
 * read and every indexer access goes to native code through size and getitem, and each call
 * rethrows any exception the native side left pending. The nested enumerator starts at index -1
 * and advances while index+1 is below a freshly read Count. It keeps the item fetched by MoveNext
 * for Current. The wrapper deletes the native vector on Dispose or finalization only when it owns
 * it.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Collections.Generic;
    
    public class KnobSpeedModeVector : IEnumerable<KnobSpeedModeProxy> {

        /// <summary>
        /// Zeroed on Dispose; calls made after that pass a null pointer to native code.
        /// </summary>
        private HandleRef swigCPtr;

        /// <summary>
        /// True only for vectors this wrapper must delete, such as those made by the public
        /// constructor.
        /// </summary>
        protected bool swigCMemOwn;

        internal KnobSpeedModeVector(IntPtr cPtr, bool cMemoryOwn) {
            swigCMemOwn = cMemoryOwn;
            swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef GetCPtr(KnobSpeedModeVector obj) {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }


        ~KnobSpeedModeVector() {
            Dispose();
        }
        
        public virtual void Dispose() {
            lock(this) {
                if(swigCPtr.Handle != IntPtr.Zero) {
                    // The flag is cleared before the delete, so the vector cannot be deleted
                    // twice.
                    if (swigCMemOwn) {
                        swigCMemOwn = false;
                        NativeBindings.delete_KnobSpeedModeVector(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }

                GC.SuppressFinalize(this);
            }
        }

        public KnobSpeedModeProxy this[int index]  {
            get { 
                return getitem(index);
            }
        }

        public int Count {
            get {
                // Each read goes to native code, so callers in loops pay for a native call each
                // time.
                return (int)size();
            }
        }

        #region IEnumerable<KnobSpeedModeProxy> Members
            IEnumerator<KnobSpeedModeProxy> IEnumerable<KnobSpeedModeProxy>.GetEnumerator() {
                // Both the explicit interface versions return the same enumerator type as the
                // public GetEnumerator.
                return new KnobSpeedModeVectorEnumerator(this);
            }
        #endregion

        #region IEnumerable Members
            IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return new KnobSpeedModeVectorEnumerator(this);
            }
        #endregion

        #region IEnumerator implementation
            public sealed class KnobSpeedModeVectorEnumerator : System.Collections.Generic.IEnumerator<KnobSpeedModeProxy>, IDisposable, System.Collections.IEnumerator {
                private KnobSpeedModeVector collectionRef;
                /// <summary>
                /// Starts at -1 so that the first MoveNext moves to index 0.
                /// </summary>
                private int currentIndex;
                private object currentObject;

                public KnobSpeedModeVectorEnumerator(KnobSpeedModeVector collection) {
                    collectionRef = collection;
                    currentIndex = -1;
                    currentObject = null;
                }

                // Type-safe iterator Current
                public KnobSpeedModeProxy Current {
                    get {
                        if (currentIndex == -1)
                            throw new System.InvalidOperationException("Enumeration not started.");
                        // Fires only if the vector shrank after the last MoveNext, because a
                        // normal end leaves the index on the last item.
                        if (currentIndex > collectionRef.Count - 1)
                            throw new System.InvalidOperationException("Enumeration finished.");
                        return (KnobSpeedModeProxy)currentObject;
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
                    // On an empty vector, 0 < 0 is false, so the first call returns false and
                    // Current keeps throwing "not started".
                    bool moveOkay = (currentIndex+1 < size);
                    if (moveOkay) {
                        currentIndex++;
                        // Reads through the indexer, so this is one native getitem call per step.
                        currentObject = collectionRef[currentIndex];
                    }
                    return moveOkay;
                }

                public void Reset() {
                    currentIndex = -1;
                    currentObject = null;
                }

                /// <summary>
                /// Only resets the position, so the same enumerator could be started again.
                /// </summary>
                public void Dispose() {
                    currentIndex = -1;
                    currentObject = null;
                }
            }
        #endregion

        public KnobSpeedModeVectorEnumerator GetEnumerator() {
            return new KnobSpeedModeVectorEnumerator(this);
        }

        public uint size() {
            uint ret = NativeBindings.KnobSpeedModeVector_size(swigCPtr);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            return ret;
        }

        public KnobSpeedModeProxy getitem(int index) {
            int ret = NativeBindings.KnobSpeedModeVector_getitem(swigCPtr, index);
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
            // An unchecked cast, so an unknown native value yields an unnamed enum value.
            return (KnobSpeedModeProxy)ret;
        }

        /// <summary>
        /// The exception check runs after the base constructor has already stored the new handle.
        /// </summary>
        public KnobSpeedModeVector() : this(NativeBindings.new_KnobSpeedModeVector(), true) {
            if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        }
    }
}
