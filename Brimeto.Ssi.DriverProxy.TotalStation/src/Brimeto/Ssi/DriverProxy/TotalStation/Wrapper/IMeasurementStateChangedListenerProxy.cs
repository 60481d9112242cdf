/*
 * Lets managed code receive measurement-state-changed notifications from native code by
 * subclassing this listener and overriding measurementStateChanged. The public constructor creates
 * a native listener it owns and registers one static callback with it. Native code calls that
 * callback with the listener's pointer, which is looked up in the static DirectorMethods map to
 * find the managed listener and run its override. The map is filled only when a subclass overrides
 * the method, and Dispose deletes the native listener, then removes the entry and frees the
 * handle.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class IMeasurementStateChangedListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  /// <summary>
  /// Allocated in _Register and freed in _Unregister; while allocated it keeps this object
  /// reachable, so the finalizer cannot run and Dispose must be called to release the listener.
  /// </summary>
  GCHandle gch;

  internal IMeasurementStateChangedListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getStateHandleRef(IMeasurementStateChangedListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IMeasurementStateChangedListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.DeleteIMeasurementStateChangedListenerProxy(swigCPtr);
          // Unregistration runs only for owned instances, after the native delete; if no entry was
          // added, Remove finds nothing.
          _Unregister();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
        var otherObj = obj as IMeasurementStateChangedListenerProxy;
        if ( ( otherObj == null ) || ( ((IMeasurementStateChangedListenerProxy)obj).swigCPtr.Handle.ToInt64() != swigCPtr.Handle.ToInt64() ) ) {
            return false;
        }
        else {
            return true;
        }
    }
    
  public override int GetHashCode() {
        return (int)swigCPtr.Handle.ToInt64();
  }
  public virtual void measurementStateChanged(MeasurementStateChangedEventProxy arg0) {
    NativeBindings.IMeasurementStateChangedListenerProxy_measurementStateChanged(swigCPtr, MeasurementStateChangedEventProxy.GetCPtr(arg0));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// If native creation fails, the pending exception is thrown before _Register, so no handle or
  /// map entry is created.
  /// </summary>
  public IMeasurementStateChangedListenerProxy() : this(NativeBindings.new_IMeasurementStateChangedListenerProxy(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    _Register();
  }
  /* Code to register and unregister director with C++ code to receive callbacks correctly. */

  private void _Register() { 
    gch = GCHandle.Alloc(this);
    // For a plain instance of this class _Test is false, so no map entry is added and any call
    // back for it is ignored by SwigDirectorMeasurementStateChanged.
    if (_Test("measurementStateChanged", SwigMethodTypes_measurementStateChanged)) {
      lock (DirectorMethods) {
        DirectorMethods.Add(swigCPtr.Handle, gch);
      }
    }
    // The callback is registered whether or not the method is overridden; the map lookup decides
    // whether a call reaches managed code.
    NativeBindings.IMeasurementStateChangedListenerProxyDirectorm__register(swigCPtr, measurementStateChangedCallback);
  }

  private void _Unregister() {   
    lock (DirectorMethods) {
      // Removes the map entry and frees the GCHandle allocated in _Register.
      DirectorMethods.Remove(swigCPtr.Handle);
    }
    if (gch.IsAllocated) {
      gch.Free();
    }
  }

  /* Returns true if a matching instance method is declared by a type derived from this type */
  private bool _Test(string methodName, Type[] methodTypes) {
    int index = 0;
    MethodInfo mostDerivedMethodInfo = null;
    // Example: for a subclass overriding
    // measurementStateChanged(MeasurementStateChangedEventProxy), the match has DeclaringType set
    // to that subclass and the result is true; on this class itself the declaring type is this
    // class, which is not a subclass of itself, so the result is false.
    MethodInfo[] methodInfo = this.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
    while (index < methodInfo.Length && mostDerivedMethodInfo == null) {
      if (methodInfo[index].Name == methodName) {
        ParameterInfo[] param = methodInfo[index].GetParameters();
        if ((param != null) && param.Length == methodTypes.Length) {
          bool isMostDerived = true;
          for (int i=0 ; i<param.Length ; i++) {
            if (param[i].ParameterType != methodTypes[i]) {
              isMostDerived = false;
              break;
            }
          }
          if (isMostDerived) {
            mostDerivedMethodInfo = methodInfo[index];
          }
        }
      }
      index++;
    }
    // Returns true only when the matched method is declared in a subclass of this class.
    return (mostDerivedMethodInfo == null) ? false : mostDerivedMethodInfo.DeclaringType.IsSubclassOf(typeof(IMeasurementStateChangedListenerProxy));
  }

  private static void SwigDirectorMeasurementStateChanged(IntPtr intPtr, IntPtr arg0) {
    GCHandle gch = new GCHandle();
    IMeasurementStateChangedListenerProxy target;
    lock (DirectorMethods) {
      // Ignores a native call back for an unregistered handle.
      if (!DirectorMethods.TryGetValue(intPtr, out gch)) return;
      // The target is read under the lock but its override runs after the lock is released, so
      // listener code does not hold the map lock.
      target = ((IMeasurementStateChangedListenerProxy)gch.Target);
    }
    // The event wrapper is created without ownership, so it never deletes the native event.
    target.measurementStateChanged(new MeasurementStateChangedEventProxy(arg0, false));
  }

  // Define the type for the director method: must pass back array of args
  private static Type[] SwigMethodTypes_measurementStateChanged  = new Type[] { typeof(MeasurementStateChangedEventProxy) };

  // Define the delegate and callback field
  public delegate void SwigDelegateIMeasurementStateChangedListenerProxy_0(IntPtr intPtr, IntPtr arg0);
  /// <summary>
  /// Holding the delegate in a static field keeps it from being collected while native code keeps
  /// its function pointer.
  /// </summary>
  private static SwigDelegateIMeasurementStateChangedListenerProxy_0 measurementStateChangedCallback = SwigDirectorMeasurementStateChanged;

  // Dictionary used to avoid premature GC
  private static Dictionary<IntPtr, GCHandle> DirectorMethods = new Dictionary<IntPtr, GCHandle>();
}

}
