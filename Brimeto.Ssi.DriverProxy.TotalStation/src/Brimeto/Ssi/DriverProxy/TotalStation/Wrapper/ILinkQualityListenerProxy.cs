/*
 * Lets managed code receive link-quality events from native code by wrapping a native listener
 * whose callback is routed back into the overridable linkQuality method. The public constructor
 * creates and owns the native object, then connects one static delegate that native code calls
 * with a pointer and an event pointer. A static map from native pointer to weak GCHandle lets that
 * static callback find the managed instance, and an entry is added only when a subclass overrides
 * linkQuality. Dispose deletes an owned native object once and removes the map entry.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

public class ILinkQualityListenerProxy : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this instance must delete the native object; it is cleared before deletion so a
  /// repeated Dispose does not delete twice.
  /// </summary>
  protected bool swigCMemOwn;
  private GCHandle swigGCHandleValue;

  /// <summary>
  /// Wraps an existing pointer without connecting the callback; with cMemoryOwn false, Dispose only
  /// zeroes the pointer.
  /// </summary>
  internal ILinkQualityListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null proxy maps to a zero handle instead of throwing.
  /// </summary>
  internal static HandleRef GetCPtr(ILinkQualityListenerProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ILinkQualityListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          NativeBindings.delete_ILinkQualityListenerProxy(swigCPtr);
          swigReleaseGCHandle();
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override bool Equals(object obj) {
    bool equal = false;
    if (obj is ILinkQualityListenerProxy)
      equal = (((ILinkQualityListenerProxy)obj).swigCPtr.Handle == swigCPtr.Handle);
    return equal;
  }
  
  public override int GetHashCode() {
    // Truncates the pointer to 32 bits, so 0x1_0000_0010 hashes as 16; equal handles still give
    // equal hashes.
    return (int)swigCPtr.Handle.ToInt64();
  }

  public virtual void linkQuality(LinkQualityEventProxy arg0) {
    NativeBindings.ILinkQualityListenerProxy_linkQuality(swigCPtr, LinkQualityEventProxy.GetCPtr(arg0));
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

  /// <summary>
  /// The order matters: the chained constructor stores the new pointer, a pending native exception
  /// is thrown before any callback is connected, and only then is the pointer used as the map key.
  /// </summary>
  public ILinkQualityListenerProxy() : this(NativeBindings.new_ILinkQualityListenerProxy(), true) {
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    var swigSelf = this;
    // Weak, so the static map does not keep this instance alive; a collected target reads as null
    // in the callback.
    var swigGCHandle = GCHandle.Alloc(swigSelf, GCHandleType.Weak);
    swigGCHandleValue = swigGCHandle;
    if (SwigDerivedClassHasMethod("linkQuality", swigMethodTypes0)) {
      lock(swigGCHandleMap) {
        swigGCHandleMap.Add(swigCPtr.Handle, swigGCHandle);
      }
    }
    // The delegate is connected even when no override exists; the callback then finds no map entry
    // and returns.
    NativeBindings.ILinkQualityListenerProxy_director_connect(swigCPtr, swigDirectorlinkQuality);
  }

  internal void swigReleaseGCHandle() {
    lock(swigGCHandleMap) {
      swigGCHandleMap.Remove(swigCPtr.Handle);
    }
  }

  /// <summary>
  /// Looks for an instance method, public or not, named methodName whose parameter types equal
  /// methodTypes exactly and in order; the first match ends the search.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes)
  {
    global::System.Reflection.MethodInfo methodInfo = null;
    var methods = GetType().GetMethods(global::System.Reflection.BindingFlags.Instance | 
                                       global::System.Reflection.BindingFlags.Public | 
                                       global::System.Reflection.BindingFlags.NonPublic);

    for (var m = 0; m < methods.Length; ++m) {
      var candidate = methods[m];
      if (candidate.Name != methodName)
        continue;
      var parameters = candidate.GetParameters();
      if (parameters != null && parameters.Length == methodTypes.Length) {
        var same = true;
        for (var i = 0; i < parameters.Length; ++i) {
          if (parameters[i].ParameterType != methodTypes[i]) {
            same = false;
            break;
          }
        }
        if (same) {
          methodInfo = candidate;
          break;
        }
      }
    }
    // The match must be declared in a subclass, so neither the base method nor an unrelated method
    // with the same name is taken as an override.
    return methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(ILinkQualityListenerProxy));
  }

  private static void SwigDirectorlinkQuality(IntPtr intPtr, IntPtr arg0) {
    GCHandle gcHandle;
    ILinkQualityListenerProxy target;
    lock(swigGCHandleMap) {
      // Ignores the event if the pointer was never registered or already released.
      if (!swigGCHandleMap.TryGetValue(intPtr, out gcHandle)) return;
      target = gcHandle.Target as ILinkQualityListenerProxy;
    }
    // The event wrapper does not own its native pointer, so disposing it never deletes the native
    // event.
    target?.linkQuality(new LinkQualityEventProxy(arg0, false));
  }

  public delegate void SwigDelegateILinkQualityListenerProxy_0(IntPtr intPtr, IntPtr arg0);

  /// <summary>
  /// Held in a static field so the delegate passed to native code stays reachable and is not
  /// collected.
  /// </summary>
  private static SwigDelegateILinkQualityListenerProxy_0 swigDirectorlinkQuality = new SwigDelegateILinkQualityListenerProxy_0(SwigDirectorlinkQuality);
  private static Type[] swigMethodTypes0 = new Type[] { typeof(LinkQualityEventProxy) };
  private static global::System.Collections.Generic.Dictionary<IntPtr, GCHandle> swigGCHandleMap = new global::System.Collections.Generic.Dictionary<IntPtr, GCHandle>();
}

}
