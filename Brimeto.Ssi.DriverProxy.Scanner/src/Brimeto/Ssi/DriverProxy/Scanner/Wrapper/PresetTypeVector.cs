/*
 * Wraps a native vector of preset values as a read-only .NET sequence of PresetTypeProxy. The
 * wrapper keeps a HandleRef and an ownership flag. All reads go through size and getitem, which
 * call ScannerPInvoke and rethrow any exception it has left pending. Count, the indexer and the
 * nested enumerator use only those calls. Dispose, explicit or from the finalizer, deletes the
 * native vector only if owned and then zeroes the handle.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Collections.Generic;
 
    
    public class PresetTypeVector : System.Collections.Generic.IEnumerable<PresetTypeProxy>, System.Collections.IEnumerable {
      private HandleRef swigCPtr;
      /// <summary>
      /// Set when this wrapper is responsible for deleting the native vector; cleared before the
      /// delete so it cannot run twice.
      /// </summary>
      protected bool swigCMemOwn;
    
      internal PresetTypeVector(IntPtr cPtr, bool cMemoryOwn) {
        swigCMemOwn = cMemoryOwn;
        swigCPtr = new HandleRef(this, cPtr);
      }
    
      /// <summary>
      /// A null vector yields a zero handle, so native calls receive a null pointer instead of this
      /// method throwing.
      /// </summary>
      internal static HandleRef GetCPtr(PresetTypeVector obj) {
        return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
      }

      ~PresetTypeVector() {
        Dispose();
      }

      public virtual void Dispose() {
        // The lock serialises Dispose against the finalizer; once the handle is zero, later calls
        // only suppress finalization again.
        lock(this) {
          if(swigCPtr.Handle != IntPtr.Zero) {
            if (swigCMemOwn) {
              swigCMemOwn = false;
              ScannerPInvoke.CSharpDeletePresetTypeVector(swigCPtr);
            }
            // A non-owning wrapper is detached here without deleting anything.
            swigCPtr = new HandleRef(null, IntPtr.Zero);
          }
          GC.SuppressFinalize(this);
        }
      }
    
    public PresetTypeProxy this[int index]  {
      get {
        return getitem(index);
      }
    }

    public int Count {
      get {
        // Calls size each time, so every read crosses into native code.
        return (int)size();
      }
    }
    
    System.Collections.Generic.IEnumerator<PresetTypeProxy> System.Collections.Generic.IEnumerable<PresetTypeProxy>.
GetEnumerator() {
      return new PresetTypeVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new PresetTypeVectorEnumerator(this);
    }

    /// <summary>
    /// foreach picks this strongly typed overload, avoiding the interface-based enumerators above.
    /// </summary>
    public PresetTypeVectorEnumerator GetEnumerator() {
      return new PresetTypeVectorEnumerator(this);
    }
    
    // Type-safe enumerator
    public sealed class PresetTypeVectorEnumerator : System.Collections.Generic.IEnumerator<PresetTypeProxy>, System.Collections.IEnumerator {
      private PresetTypeVector collectionRef;
      /// <summary>
      /// Starts at -1, before the first element; Reset and Dispose both return it there.
      /// </summary>
      private int currentIndex;
      private object currentObject;
    
      public PresetTypeVectorEnumerator(PresetTypeVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
      }

      public PresetTypeProxy Current {
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          // Compares against a fresh Count, so a vector that shrank under the enumerator makes
          // this throw as finished.
          if (currentIndex > collectionRef.Count - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          return (PresetTypeProxy)currentObject;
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
        // Example for an empty vector: size is 0, so -1 + 1 < 0 is false, the first call returns
        // false and the index stays at -1.
        bool moveOkay = (currentIndex+1 < size);
        if (moveOkay) {
          currentIndex++;
          // Caches the element so Current does not fetch it again.
          currentObject = collectionRef[currentIndex];
        }
        return moveOkay;
      }
    
      public void Reset() {
        currentIndex = -1;
        currentObject = null;
      }

      /// <summary>
      /// Resets the position only; no native state belongs to the enumerator.
      /// </summary>
      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }    

      public uint size() {
        uint ret = ScannerPInvoke.CSharpPresetTypeVectorSize(swigCPtr);
        // Any exception the native side left pending is rethrown here, before the result is used.
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return ret;
      }

      public PresetTypeProxy getitem(int index) {
        // The returned integer is cast to PresetTypeProxy; the index is not checked in this
        // method.
        int ret = (int)ScannerPInvoke.CSharpPresetTypeVectorGetitem(swigCPtr, index);
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
        return (PresetTypeProxy)ret;
      }

      /// <summary>
      /// Allocates a native vector owned by this wrapper and throws if allocation left a pending
      /// exception.
      /// </summary>
      public PresetTypeVector() : this(ScannerPInvoke.CSharpNewPresetTypeVector(), true) {
        if (ScannerPInvoke.PendingException.HasPendingException) throw ScannerPInvoke.PendingException.TakePendingException();
      }

    }
}
