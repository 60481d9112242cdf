/*
 * Wraps a native TurnTo settings object behind a handle. The public constructors build that object
 * through NativeBindings from a parameter proxy and, optionally, a feature vector, and take
 * ownership of it, so Dispose or the finalizer deletes it. After every native call, any error held
 * in NativeBindings.ExceptionState is thrown as a managed exception. getParameter hands back a
 * view that does not own its memory, while getFeatures returns a vector marked as owning its own.
 * Equals and GetHashCode compare the native address, not the managed instance.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains commands parameters and features for a TurnTo command.
    /// </summary>
#pragma warning disable 1591

    public class TurnToSettingsProxy : IDisposable
  {
    /// <summary>
    /// HandleRef keeps this wrapper alive for the length of a native call that uses the pointer; it
    /// becomes a zero handle once disposed.
    /// </summary>
    private HandleRef swigCPtr;
    /// <summary>
    /// When true, Dispose deletes the native object; wrappers built with false only borrow memory
    /// that something else releases.
    /// </summary>
    protected bool swigCMemOwn;

    internal TurnToSettingsProxy(IntPtr cPtr, bool cMemoryOwn)
    {
      swigCMemOwn = cMemoryOwn;
      swigCPtr = new HandleRef(this, cPtr);
    }

    internal static HandleRef GetHandleRef(TurnToSettingsProxy obj)
    {
      // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of
      // the wrapper raising an exception.
      return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
    }

    ~TurnToSettingsProxy()
    {
      Dispose();
    }

    public virtual void Dispose()
    {
      lock(this)
      {
        if(swigCPtr.Handle != IntPtr.Zero)
        {
          if (swigCMemOwn)
          {
            // The flag is cleared before the delete, and the handle is zeroed after it, so a
            // second Dispose does nothing more.
            swigCMemOwn = false;
            NativeBindings.delete_TurnToSettingsProxy(swigCPtr);
          }
          swigCPtr = new HandleRef(null, IntPtr.Zero);
        }
        // Once released explicitly, the finalizer has nothing left to do.
        GC.SuppressFinalize(this);
      }
    }

    public override bool Equals(object obj)
    {
      bool equal = false;
      // Two wrappers are equal when they hold the same native address, so a borrowed view equals
      // its owner, and two disposed wrappers (both zero) are also equal.
      if(obj is TurnToSettingsProxy)
        equal = (((TurnToSettingsProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
      return equal;
    }

      public override int GetHashCode()
      {
          // The address is cut to 32 bits; equal handles still give equal hash codes, which keeps
          // this consistent with Equals.
          return (int)swigCPtr.Handle.ToInt64();
      }

      public TurnToSettingsProxy(ITurnToParameterProxy parameter) : this(NativeBindings.new_TurnToSettingsProxy__SWIG_0(ITurnToParameterProxy.GetCPtr(parameter)), true)
    {
      // An error recorded by the native constructor is rethrown here, after the wrapper already
      // holds the pointer with ownership set.
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public TurnToSettingsProxy(ITurnToParameterProxy parameter, TurnToFeatureVector features) : this(NativeBindings.new_TurnToSettingsProxy__SWIG_1(ITurnToParameterProxy.GetCPtr(parameter), TurnToFeatureVector.getCPtr(features)), true)
    {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public virtual ITurnToParameterProxy getParameter()
    {
        // Ownership false: disposing the returned proxy never deletes the native parameter.
        ITurnToParameterProxy ret = new ITurnToParameterProxy(NativeBindings.TurnToSettingsProxy_getParameter(swigCPtr), false);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

    public TurnToFeatureVector getFeatures()
    {
      // Unlike getParameter, the returned vector is marked as owning its native memory, so
      // disposing it releases that memory.
      TurnToFeatureVector ret = new TurnToFeatureVector(NativeBindings.TurnToSettingsProxy_getFeatures(swigCPtr), true);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }
  }
  #pragma warning restore 1591
}
