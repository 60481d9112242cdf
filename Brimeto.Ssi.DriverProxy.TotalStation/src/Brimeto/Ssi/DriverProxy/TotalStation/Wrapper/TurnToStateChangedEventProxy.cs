/*
 * Wraps a native TurnTo state-change event object. The public constructor creates the native event
 * from a TurnToStateProxy value passed as an int and owns it. The internal constructor wraps an
 * existing pointer with the ownership it is given. getTurnToState reads the state back and turns
 * the native int into the enum. Disposal, equality and hashing work on the native handle, as in
 * TurnToSettingsProxy.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the information contained in a TurnTo state change event. 
    /// </summary>
#pragma warning disable 1591

    public class TurnToStateChangedEventProxy : IDisposable
  {
    /// <summary>
    /// Zeroed on disposal; every native call passes it as the object pointer.
    /// </summary>
    private HandleRef swigCPtr;
    /// <summary>
    /// Decides whether Dispose deletes the native event or only drops the handle.
    /// </summary>
    protected bool swigCMemOwn;

    internal TurnToStateChangedEventProxy(IntPtr cPtr, bool cMemoryOwn)
    {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef GetHandleRef(TurnToStateChangedEventProxy obj)
    {
      // A null event becomes a zero handle rather than a managed exception.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~TurnToStateChangedEventProxy()
    {
      Dispose();
    }

    public virtual void Dispose()
    {
      lock(this)
      {
        if(swigCPtr.Handle != IntPtr.Zero)
        {
          // Only an owning wrapper deletes the event; both kinds zero their handle, so repeated
          // Dispose calls are harmless.
          if (swigCMemOwn)
          {
            swigCMemOwn = false;
            NativeBindings.delete_TurnToStateChangedEventProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj)
    {
        bool equal = false;
        // Equality depends only on the native address, not on the managed instance.
        if (obj is TurnToStateChangedEventProxy)
            equal = (((TurnToStateChangedEventProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
        return equal;
    }

      public override int GetHashCode()
      {
          return (int)swigCPtr.Handle.ToInt64();
      }

    /// <summary>
    /// The enum goes to the native side as its integer value, and the new wrapper owns the created
    /// event.
    /// </summary>
    public TurnToStateChangedEventProxy(TurnToStateProxy turntostate) : this(NativeBindings.new_TurnToStateChangedEventProxy((int)turntostate), true)
    {
        if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public virtual TurnToStateProxy getTurnToState()
    {
        // An int that matches no declared TurnToStateProxy member still converts without error,
        // since C# enum casts are not range-checked.
        TurnToStateProxy ret = (TurnToStateProxy)NativeBindings.TurnToStateChangedEventProxy_getTurnToState(swigCPtr);
        if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
        return ret;
    }
  }

#pragma warning restore 1591
}
