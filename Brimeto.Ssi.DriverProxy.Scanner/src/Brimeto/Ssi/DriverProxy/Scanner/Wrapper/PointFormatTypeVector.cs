/*
 * Exposes a native vector of point format values as a read-only .NET sequence of
 * PointFormatTypeProxy. The wrapper holds a HandleRef to the native object and a flag saying
 * whether it owns that object. Only size and getitem call into ScannerPInvoke, and each rethrows
 * any exception left pending there. Count, the indexer and the nested enumerator are all built on
 * those two calls. Dispose, called directly or from the finalizer, deletes the native vector only
 * when this wrapper owns it, and always leaves the handle at zero.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Collections.Generic;
    
    public class PointFormatTypeVector : System.Collections.Generic.IEnumerable<PointFormatTypeProxy>, System.Collections.IEnumerable {
      private HandleRef swigCPtr;
      /// <summary>
      /// True when this wrapper must delete the native vector; Dispose clears it before deleting so
      /// the delete runs at most once.
      /// </summary>
      protected bool swigCMemOwn;
    
      internal PointFormatTypeVector(IntPtr cPtr, bool cMemoryOwn) {
        swigCMemOwn = cMemoryOwn;
        swigCPtr = new HandleRef(this, cPtr);
      }
    
      /// <summary>
      /// Lets other wrapper code pass this vector to native calls; a null vector maps to a zero
      /// handle instead of throwing.
      /// </summary>
      internal static HandleRef GetCPtr(PointFormatTypeVector obj) {
        return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
      }

      ~PointFormatTypeVector() {
        Dispose();
      }

      public virtual void Dispose() {
        // The lock makes an explicit Dispose and the finalizer take turns, and the zero-handle
        // check turns any repeat call into a no-op apart from suppressing finalization.
        lock(this) {
          if(swigCPtr.Handle != IntPtr.Zero) {
            if (swigCMemOwn) {
              swigCMemOwn = false;
              ScannerPInvoke.CSharpDeletePointFormatTypeVector(swigCPtr);
            }
            // The handle is zeroed whether or not this wrapper owned the vector, so a non-owning
            // wrapper is simply detached.
            swigCPtr = new HandleRef(null, IntPtr.Zero);
          }
          GC.SuppressFinalize(this);
        }
      }
    
    public PointFormatTypeProxy this[int index]  {
      get {
        return getitem(index);
      }
    }

    public int Count {
      get {
        // Each read makes a native call through size, so the value is not cached.
        return (int)size();
      }
    }
    
    System.Collections.Generic.IEnumerator<PointFormatTypeProxy> System.Collections.Generic.IEnumerable<PointFormatTypeProxy>.
GetEnumerator() {
      return new PointFormatTypeVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new PointFormatTypeVectorEnumerator(this);
    }

    /// <summary>
    /// This public, strongly typed overload is the one foreach binds to, so loops use the nested
    /// enumerator without going through the interfaces.
    /// </summary>
    public PointFormatTypeVectorEnumerator GetEnumerator() {
      return new PointFormatTypeVectorEnumerator(this);
    }
    
    // Type-safe enumerator
    public sealed class PointFormatTypeVectorEnumerator : System.Collections.Generic.IEnumerator<PointFormatTypeProxy>, System.Collections.IEnumerator {
      private PointFormatTypeVector collectionRef;
      /// <summary>
      /// -1 means positioned before the first element; MoveNext advances it and caches that element
      /// in currentObject.
      /// </summary>
      private int currentIndex;
      private object currentObject;
    
      public PointFormatTypeVectorEnumerator(PointFormatTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public PointFormatTypeProxy Current {
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          // Count is read again on every access, so if the native vector has shrunk below the
          // cached index this reports the enumeration as finished.
          if (currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (PointFormatTypeProxy)currentObject;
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
        // Example with 3 elements: the first three calls move the index from -1 to 0, 1 and 2 and
        // return true; the fourth sees 3 < 3, returns false and leaves the index at 2.
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          // The element is fetched once here, and Current returns this cached value instead of
          // fetching it again.
          currentObject = collectionRef[currentIndex];
        }
        return moveOkay;
      }
    
      public void Reset() {
        currentIndex = -1;
        currentObject = null;
      }

      /// <summary>
      /// Only resets the position; the enumerator holds no native resource of its own.
      /// </summary>
      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }    

      public uint size() {
        uint ret = ScannerPInvoke.CSharpPointFormatTypeVectorSize(swigCPtr);
        // Native failures are reported through ScannerPInvoke's pending-exception state, so it is
        // checked and rethrown right after the call returns.
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return ret;
      }

      public PointFormatTypeProxy getitem(int index) {
        // The element comes back as an integer and is cast to the enum; the index is passed
        // through without any range check in this method.
        int ret = (int)ScannerPInvoke.CSharpPointFormatTypeVectorGetitem(swigCPtr, index);
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return (PointFormatTypeProxy)ret;
      }

      /// <summary>
      /// Creates a native vector owned by this wrapper, then throws if creation left a pending
      /// exception.
      /// </summary>
      public PointFormatTypeVector() : this(ScannerPInvoke.CSharpNewPointFormatTypeVector(), true) {
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
      }

    }
}
