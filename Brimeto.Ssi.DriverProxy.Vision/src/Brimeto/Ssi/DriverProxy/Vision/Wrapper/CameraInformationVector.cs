/*
 * Wraps a native vector of camera-information entries so managed code can count it, read it by
 * index and walk it with foreach. Every public operation passes the stored handle to a
 * VisionNative call, then rethrows any exception the native side left pending. The flag given at
 * construction decides whether Dispose and the finalizer delete the native vector or only forget
 * it. The nested enumerator goes through the indexer, so each step makes one size call and one
 * item call into native code.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;


namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {




public class CameraInformationVector :  IEnumerable<CameraInformationProxy>
 {
  /// <summary>
  /// When cMemoryOwn is false the pointer is only borrowed, and Dispose drops it without freeing
  /// the native vector.
  /// </summary>
  internal CameraInformationVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  internal static HandleRef GetHandle(CameraInformationVector obj) {
    // A null wrapper maps to a zero handle, so native code receives a null pointer instead of the
    // call failing on a managed null reference.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
  ~CameraInformationVector() { Dispose(); }
  /// <summary>
  /// Both user code and the finalizer reach this. Clearing the ownership flag before the delete and
  /// zeroing the handle afterwards mean the native vector is deleted at most once, and later calls
  /// do nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this)
    {
      if(swigCPtr.Handle != IntPtr.Zero)
      {
        if (swigCMemOwn) {
          swigCMemOwn = false;
                VisionNative.CSharp_delete_CameraInformationVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
  public CameraInformationProxy this[int index]
  {
    get {return getitem(index);}
  }

  public int Count  {
    // Every read makes a native size call and narrows its unsigned result to int.
    get {return (int)Size();}
  }
    public CameraInformationVectorEnumerator GetEnumerator() {
        return new CameraInformationVectorEnumerator(this);
    }

    System.Collections.Generic.IEnumerator<CameraInformationProxy> System.Collections.Generic.IEnumerable<CameraInformationProxy>.GetEnumerator() {
        return new CameraInformationVectorEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return new CameraInformationVectorEnumerator(this);
    }

    /// <summary>
    ///   Enumerates the CameraInformationVector class.
    /// </summary>
    public sealed class CameraInformationVectorEnumerator : IEnumerator<CameraInformationProxy> {
        private CameraInformationVector collectionRef;
        private int currentIndex;
        /// <summary>
        /// Holds the item fetched by the last successful MoveNext, so Current does not call into
        /// native code again.
        /// </summary>
        private object currentObject;

        public CameraInformationVectorEnumerator(CameraInformationVector collection) {
            collectionRef = collection;
            currentIndex = -1;
            currentObject = null;
        }

        // Type-safe iterator Current
        public CameraInformationProxy Current {
            get {
                // Trace with Count 2: Current throws before the first MoveNext and returns items 0
                // and 1 after the next two. When the third MoveNext returns false the index stays
                // at 1, so Current still returns item 1. The finished exception only fires if the
                // native size has since dropped to the index or below.
                if (currentIndex == -1)
                    throw new InvalidOperationException("Enumeration not started.");
                if (currentIndex > collectionRef.Count - 1)
                    throw new InvalidOperationException("Enumeration finished.");
                return (CameraInformationProxy)currentObject;
            }
        }

        // Type-safe IEnumerator.Current
        object IEnumerator.Current {
            get {
                return Current;
            }
        }

        // Type-safe MoveNext
        public bool MoveNext() {
            // Count is read again on every step, so if the native vector's size changes
            // mid-enumeration, the stopping point moves with it.
            int size = collectionRef.Count;
            bool moveOkay = (currentIndex + 1 < size);
            if (moveOkay) {
                currentIndex++;
                currentObject = collectionRef[currentIndex];
            }
            return moveOkay;
        }

        public void Reset() {
            currentIndex = -1;
            currentObject = null;
        }
        public void Dispose() {
            currentIndex = -1;
            currentObject = null;
        }
    }
  public CameraInformationVector() : this(VisionNative.CSharp_new_CameraInformationVector(), true) {
      // By the time this check throws, the chained constructor has already wrapped the new native
      // vector and taken ownership of it.
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
  }

  public uint Size() {
    uint ret = VisionNative.CSharp_CameraInformationVector_size(swigCPtr);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }
  public CameraInformationProxy getitem(int index) {
    CameraInformationProxy ret = (CameraInformationProxy)VisionNative.CSharp_CameraInformationVector_getitem(swigCPtr, index);
    if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    return ret;
  }

  /// <summary>
  /// HandleRef keeps this wrapper reachable while a native call is using the pointer.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
}

}
