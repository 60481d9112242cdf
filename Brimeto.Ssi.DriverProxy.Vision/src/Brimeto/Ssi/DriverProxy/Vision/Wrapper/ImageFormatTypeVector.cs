/*
 * Presents a native vector of image format values as a read-only, indexable and enumerable managed
 * collection. Count and the indexer go through size and getitem, which call VisionNative and
 * rethrow any pending native exception. The nested enumerator walks indexes from zero and re-reads
 * Count on each step instead of copying items. A vector made with the public constructor owns its
 * native storage and deletes it on Dispose or finalization; one made internally with ownership
 * false only reads it.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper {
  using System;
  using System.Runtime.InteropServices;
  using System.Collections;
  using System.Collections.Generic;

  public class ImageFormatTypeVector : IEnumerable<ImageFormatTypeProxy> {
    private HandleRef swigCPtr;
    /// <summary>
    /// When true, Dispose passes the pointer to the native delete entry point; it is cleared before
    /// that call so deletion happens at most once.
    /// </summary>
    protected bool swigCMemOwn;

    internal ImageFormatTypeVector(IntPtr cPtr, bool cMemoryOwn) {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef getCPtr(ImageFormatTypeVector obj) {
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~ImageFormatTypeVector() {
      Dispose();
    }

    public virtual void Dispose() {
      lock(this) {
        // A zero handle means the vector is already disposed, so repeated Dispose calls do nothing
        // but suppress finalization again.
        if(swigCPtr.Handle != IntPtr.Zero) {
          if (swigCMemOwn) {
            swigCMemOwn = false;
            VisionNative.CSharp_delete_ImageFormatTypeVector(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        System.GC.SuppressFinalize(this);
      }
    }

    public ImageFormatTypeProxy this[int index]  {
      get {
        return getitem(index);
      }
    }

    /// <summary>
    /// Converts the native unsigned size to int, for example a size of 3 gives Count 3.
    /// </summary>
    public int Count {
      get {
        return (int)size();
      }
    }

#region IEnumerable<ImageFormatTypeProxy>
    /// <summary>
    /// Both interface enumerators and the public GetEnumerator below return the same enumerator
    /// type, so foreach uses it without boxing.
    /// </summary>
    IEnumerator<ImageFormatTypeProxy> IEnumerable<ImageFormatTypeProxy>.GetEnumerator() {
      return new ImageFormatTypeVectorEnumerator(this);
    }

#endregion

#region IEnumerable
    IEnumerator IEnumerable.GetEnumerator() {
      return new ImageFormatTypeVectorEnumerator(this);
    }

#endregion

#region Type-safe enumerator
    public ImageFormatTypeVectorEnumerator GetEnumerator() {
      return new ImageFormatTypeVectorEnumerator(this);
    }
    public sealed class ImageFormatTypeVectorEnumerator: IEnumerator<ImageFormatTypeProxy> {
      ImageFormatTypeVector collectionRef;
      /// <summary>
      /// Starts at -1 so Current throws until the first successful MoveNext.
      /// </summary>
      int currentIndex;
      object currentObject;

      public ImageFormatTypeVectorEnumerator(ImageFormatTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public ImageFormatTypeProxy Current {
        get {
          if(currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          // MoveNext never moves past Count - 1, so this fires only when the native vector has
          // shrunk since the last step.
          if(currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (ImageFormatTypeProxy)currentObject;
        }
      }

      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      /// <summary>
      /// With Count 2, the calls move the index to 0 and then 1 and return true, and a third call
      /// returns false and leaves the index on the last item.
      /// </summary>
      public bool MoveNext() {
        int size = collectionRef.Count;
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          // Each step fetches the item through getitem, one native call per element.
          currentObject = collectionRef[currentIndex];
        }
        return moveOkay;
      }

      public void Reset() {
        currentIndex = -1;
        currentObject = null;
      }
      /// <summary>
      /// Only resets the cursor; it does not dispose the vector.
      /// </summary>
      public void Dispose(){
        currentIndex = -1;
        currentObject = null;
      }
    }
#endregion

    public uint size() {
      uint ret = VisionNative.CSharp_ImageFormatTypeVector_size(swigCPtr);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      return ret;
    }

    public ImageFormatTypeProxy getitem(int index) {
      int ret = VisionNative.CSharp_ImageFormatTypeVector_getitem(swigCPtr, index);
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
      // The native int is cast straight to ImageFormatTypeProxy without any range check.
      return (ImageFormatTypeProxy)ret;
    }

    /// <summary>
    /// The new native vector is owned, so this wrapper deletes it on Dispose.
    /// </summary>
    public ImageFormatTypeVector() : this(VisionNative.CSharp_new_ImageFormatTypeVector(), true) {
      if (VisionNative.PendingExceptionHelper.HasPendingException) throw VisionNative.PendingExceptionHelper.TakePendingException();
    }
  }
}
