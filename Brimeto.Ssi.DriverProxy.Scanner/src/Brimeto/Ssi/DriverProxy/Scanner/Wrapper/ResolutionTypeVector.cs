/*
 * Presents a native vector of resolution values as a read-only .NET sequence of
 * ResolutionTypeProxy. A HandleRef and an ownership flag identify the native object. size and
 * getitem call ScannerPInvoke and then rethrow any pending exception, and Count, the indexer and
 * the nested enumerator are layered on them. Disposal, explicit or through the finalizer, deletes
 * the native vector only when this wrapper owns it, and in every case leaves the handle at zero.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Collections.Generic;
 
    
    public class ResolutionTypeVector : System.Collections.Generic.IEnumerable<ResolutionTypeProxy>, System.Collections.IEnumerable {
      private HandleRef swigCPtr;
      /// <summary>
      /// Decides whether Dispose deletes the native vector; it is reset to false before the delete
      /// so a second Dispose cannot repeat it.
      /// </summary>
      protected bool swigCMemOwn;
    
      internal ResolutionTypeVector(IntPtr cPtr, bool cMemoryOwn) {
        swigCMemOwn = cMemoryOwn;
        swigCPtr = new HandleRef(this, cPtr);
      }
    
      /// <summary>
      /// Maps a null vector to a zero handle so callers can pass it to native code without a null
      /// check of their own.
      /// </summary>
      internal static HandleRef GetCPtr(ResolutionTypeVector obj) {
        return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
      }

      ~ResolutionTypeVector() {
        Dispose();
      }

      public virtual void Dispose() {
        // The lock orders a concurrent explicit Dispose and finalizer, and the zero-handle test
        // makes every call after the first do nothing beyond suppressing finalization.
        lock(this) {
          if(swigCPtr.Handle != IntPtr.Zero) {
            if (swigCMemOwn) {
              swigCMemOwn = false;
              ScannerPInvoke.CSharpDeleteResolutionTypeVector(swigCPtr);
            }
            // Zeroed even when not owned, so the wrapper no longer refers to the native vector.
            swigCPtr = new HandleRef(null, IntPtr.Zero);
          }
          GC.SuppressFinalize(this);
        }
      }
    
    public ResolutionTypeProxy this[int index]  {
      get {
        return getitem(index);
      }
    }

    public int Count {
      get {
        // Each read calls size into native code; nothing is cached.
        return (int)size();
      }
    }
    
    System.Collections.Generic.IEnumerator<ResolutionTypeProxy> System.Collections.Generic.IEnumerable<ResolutionTypeProxy>.
GetEnumerator() {
      return new ResolutionTypeVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new ResolutionTypeVectorEnumerator(this);
    }

    /// <summary>
    /// foreach binds to this public overload and gets the concrete enumerator type directly.
    /// </summary>
    public ResolutionTypeVectorEnumerator GetEnumerator() {
      return new ResolutionTypeVectorEnumerator(this);
    }
    
    // Type-safe enumerator
    public sealed class ResolutionTypeVectorEnumerator : System.Collections.Generic.IEnumerator<ResolutionTypeProxy>, System.Collections.IEnumerator {
      private ResolutionTypeVector collectionRef;
      /// <summary>
      /// -1 marks the position before the first element; MoveNext moves it forward one step at a
      /// time.
      /// </summary>
      private int currentIndex;
      private object currentObject;
    
      public ResolutionTypeVectorEnumerator(ResolutionTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public ResolutionTypeProxy Current {
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          // Count is queried again here, so an index past the current end is reported as a
          // finished enumeration.
          if (currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (ResolutionTypeProxy)currentObject;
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
        // Example with 2 elements: calls move the index from -1 to 0 and 1 and return true; the
        // third call finds 2 < 2 false and returns false with the index still at 1.
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          // The fetched element is kept so Current can return it without another native lookup.
          currentObject = collectionRef[currentIndex];
        }
        return moveOkay;
      }
    
      public void Reset() {
        currentIndex = -1;
        currentObject = null;
      }

      /// <summary>
      /// Returns to the start position; there is no native resource to release.
      /// </summary>
      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }    

      public uint size() {
        uint ret = ScannerPInvoke.CSharpResolutionTypeVectorSize(swigCPtr);
        // Rethrows any exception the native call left pending, before the size is returned.
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return ret;
      }

      public ResolutionTypeProxy getitem(int index) {
        // The native result is an integer cast to ResolutionTypeProxy, and the index is passed on
        // unchecked.
        int ret = (int)ScannerPInvoke.CSharpResolutionTypeVectorGetitem(swigCPtr, index);
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return (ResolutionTypeProxy)ret;
      }

      /// <summary>
      /// Builds a native vector owned by this wrapper and throws if construction left a pending
      /// exception.
      /// </summary>
      public ResolutionTypeVector() : this(ScannerPInvoke.CSharpNewResolutionTypeVector(), true) {
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
      }

    }

}
