/*
 * Presents a native vector of imaging property type values as an indexable, enumerable managed
 * collection, as returned by ImagePropertyContainerProxy.listSupportedPropertyTypes. Count and the
 * indexer call size and getitem, which reach into VisionNative and rethrow any pending native
 * exception. The nested enumerator steps through indexes and reads each item on demand, so it sees
 * the native vector as it is at each step. Ownership decided at construction controls whether
 * Dispose deletes the native vector.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  using System.Collections;
  using System.Collections.Generic;

  public class ImagingPropertyTypeVector : IEnumerable<ImagingPropertyTypeProxy> {
    private HandleRef swigCPtr;
    /// <summary>
    /// Set for vectors created by the public constructor or handed over with ownership, such as the
    /// listSupportedPropertyTypes result; cleared before the delete call so deletion runs at most
    /// once.
    /// </summary>
    protected bool swigCMemOwn;

    internal ImagingPropertyTypeVector(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ImagingPropertyTypeVector obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ImagingPropertyTypeVector() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        // After the first Dispose the handle is zero, so later calls, including the one from the
        // finalizer, skip the native delete.
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ImagingPropertyTypeVector(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        // Prevents the finalizer from running Dispose again after an explicit call.
        System.GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Read-only: there is no setter, and each read is a native getitem call.
    /// </summary>
    public ImagingPropertyTypeProxy this[int index]  {
      get {
        return getitem(index);
      }
    }

    public int Count {
      get {
        // The unsigned native size is cast to int here, for example 5 becomes Count 5.
        return (int)size();
      }
    }

#region IEnumerable<ImagingPropertyTypeProxy>
    IEnumerator<ImagingPropertyTypeProxy> IEnumerable<ImagingPropertyTypeProxy>.GetEnumerator() {
      return new ImagingPropertyTypeVectorEnumerator(this);
    }

#endregion

#region IEnumerable
    IEnumerator IEnumerable.GetEnumerator() {
      return new ImagingPropertyTypeVectorEnumerator(this);
    }

#endregion

#region Type-safe enumerator
    /// <summary>
    /// The public overload lets foreach bind to the concrete enumerator type.
    /// </summary>
    public ImagingPropertyTypeVectorEnumerator GetEnumerator() {
      return new ImagingPropertyTypeVectorEnumerator(this);
    }
    public sealed class ImagingPropertyTypeVectorEnumerator: IEnumerator<ImagingPropertyTypeProxy> {
      ImagingPropertyTypeVector collectionRef;
      /// <summary>
      /// -1 marks the position before the first item; Reset and Dispose return to it.
      /// </summary>
      int currentIndex;
      object currentObject;

      public ImagingPropertyTypeVectorEnumerator(ImagingPropertyTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public ImagingPropertyTypeProxy Current {
        get {
          if(currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          // Reaching this requires the native vector to have shrunk after the last MoveNext, since
          // MoveNext keeps the index at most Count - 1.
          if(currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (ImagingPropertyTypeProxy)currentObject;
        }
      }

      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      /// <summary>
      /// Count is read again on every call, so with 3 items the index goes 0, 1, 2 and the fourth
      /// call returns false without moving.
      /// </summary>
      public bool MoveNext() {
        int size = collectionRef.Count;
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          // The item is cached so Current does not call native code again.
          currentObject = collectionRef[currentIndex];
        }
        return moveOkay;
      }

      public void Reset() {
        currentIndex = -1;
        currentObject = null;
      }
      /// <summary>
      /// Leaves the underlying vector untouched; it stays usable after enumeration.
      /// </summary>
      public void Dispose(){
        currentIndex = -1;
        currentObject = null;
      }
    }
#endregion

    public uint size() {
      uint ret = VisionNative.CSharp_ImagingPropertyTypeVector_size(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public ImagingPropertyTypeProxy getitem(int index) {
      // Out-of-range indexes are checked on the native side, if at all; any error it records is
      // rethrown by the next line.
      int ret = VisionNative.CSharp_ImagingPropertyTypeVector_getitem(swigCPtr, index);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return (ImagingPropertyTypeProxy)ret;
    }

    /// <summary>
    /// Creates an empty native vector that this wrapper owns and deletes on Dispose.
    /// </summary>
    public ImagingPropertyTypeVector() : this(VisionNative.CSharp_new_ImagingPropertyTypeVector(), true) {
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }
  }
}
