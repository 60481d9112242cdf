/*
 * Wraps a native button listener so that managed subclasses can receive its button-down,
 * long-press and button-up events. The constructor creates the native object and then connects it:
 * for each event a subclass overrides, the native address is mapped to a GCHandle of this wrapper
 * in a static per-event dictionary, and all three static delegates are handed to the native side.
 * When native code fires an event, the matching static callback looks up the wrapper by address
 * and calls its virtual method. Dispose deletes the native object and removes those dictionary
 * entries.
 */
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {					


public partial class IButtonListenerProxy : IDisposable {
	/// <summary>
	/// Native address, held in a HandleRef so this wrapper stays reachable while a native call that
	/// uses it is running.
	/// </summary>
	private HandleRef swigCPtr;
	/// <summary>
	/// Only when this is true does Dispose delete the native object and disconnect the callbacks.
	/// </summary>
	protected bool swigCMemOwn;
	/// <summary>
	/// Strong handle to this wrapper, shared by every cache entry, which keeps the wrapper
	/// reachable until swigDirectorDisconnect frees it.
	/// </summary>
	private GCHandle gch;

	internal IButtonListenerProxy(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	}

	/// <summary>
	/// A null wrapper maps to a zero handle, so native code receives a null pointer instead of the
	/// call failing here.
	/// </summary>
	internal static HandleRef GetHandleRef(IButtonListenerProxy obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	}

	~IButtonListenerProxy() {
		Dispose();
	}

	/// <summary>
	/// The handle is zeroed, so a second call skips the delete; disconnect must run before that
	/// reset because it removes cache entries keyed by swigCPtr.Handle.
	/// </summary>
	public virtual void Dispose() {
		lock(this) {
			if(swigCPtr.Handle != IntPtr.Zero) {
				if (swigCMemOwn) {
					swigCMemOwn = false;
					NativeBindings.delete_IButtonListenerProxy(swigCPtr);
					swigDirectorDisconnect();
				}
				swigCPtr = new HandleRef(null, IntPtr.Zero);
			}
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Equality is by native address, so two wrappers over the same native object compare equal.
	/// </summary>
	public override bool Equals(object obj) {
		if(obj is IButtonListenerProxy) {
			bool equal = (((IButtonListenerProxy)obj).swigCPtr.Handle.ToInt64() == this.swigCPtr.Handle.ToInt64());
			return (equal);
		}

		return false;
	}

	/// <summary>
	/// Keeps the low 32 bits of the address, e.g. 0x100000010 hashes to 16.
	/// </summary>
	public override int GetHashCode() {
		return (int)this.swigCPtr.Handle.ToInt64();
	}

    [global::System.Reflection.Obfuscation(Exclude = true)]
	[global::System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	public delegate void ButtonDownCallback(IntPtr intPtr, int type);
    [global::System.Reflection.Obfuscation(Exclude = true)]
	[global::System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	public delegate void ButtonLongPressedCallback(IntPtr intPtr, int type);
    [global::System.Reflection.Obfuscation(Exclude = true)]
	[global::System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	public delegate void ButtonUpCallback(IntPtr intPtr, int type);

	/// <summary>
	/// Static fields keep these delegates alive for as long as native code may call through them.
	/// </summary>
	private static ButtonDownCallback OnButtonDownDelegate = new ButtonDownCallback(OnButtonDown);
	private static ButtonLongPressedCallback OnButtonLongPressedDelegate = new ButtonLongPressedCallback(OnButtonLongPressed);
	private static ButtonUpCallback OnButtonUpDelegate = new ButtonUpCallback(OnButtonUp);
	private static Type[] OnButtonDown_types = new Type[] {typeof(ButtonTypeProxy)};
	private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> OnButtonDown_GCHandleCache = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();
	private static Type[] OnButtonLongPressed_types = new Type[] {typeof(ButtonTypeProxy)};
	private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> OnButtonLongPressed_GCHandleCache = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();
	private static Type[] OnButtonUp_types = new Type[] {typeof(ButtonTypeProxy)};
	private static System.Collections.Generic.Dictionary<IntPtr, GCHandle> OnButtonUp_GCHandleCache = new System.Collections.Generic.Dictionary<IntPtr, GCHandle>();

	/// <summary>
	/// Base implementations forward to the native method; an exception the native side recorded is
	/// rethrown here.
	/// </summary>
	public virtual void onButtonDown(ButtonTypeProxy type) {
NativeBindings.IButtonListenerProxy_onButtonDown(swigCPtr, (int)type);
if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
	}

	public virtual void onButtonLongPressed(ButtonTypeProxy type) {
NativeBindings.IButtonListenerProxy_onButtonLongPressed(swigCPtr, (int)type);
if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
	}

	public virtual void onButtonUp(ButtonTypeProxy type) {
NativeBindings.IButtonListenerProxy_onButtonUp(swigCPtr, (int)type);
if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
	}

	/// <summary>
	/// A pending native exception is thrown before connecting, so no callbacks are registered for a
	/// failed construction.
	/// </summary>
	public IButtonListenerProxy() : this(NativeBindings.new_IButtonListenerProxy(), true) {
		if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
		SwigDirectorConnect();
	}

	/// <summary>
	/// Asks whether the runtime type overrides the named method with these parameter types, so
	/// renaming an override stops its registration.
	/// </summary>
	private bool SwigDerivedClassHasMethod(string methodName, global::System.Type[] methodTypes) {
	  return Brimeto.Ssi.DriverProxy.Common.Wrapper.SwigDirector.DerivedClassHasMethod(this, typeof(IButtonListenerProxy), methodName, methodTypes);
	}

	/// <summary>
	/// Only overridden events get a cache entry, and Add throws if the address is already
	/// registered.
	/// </summary>
	private void SwigDirectorConnect() {
		gch = GCHandle.Alloc(this);
		if (SwigDerivedClassHasMethod("onButtonDown", OnButtonDown_types)) {
			lock(OnButtonDown_GCHandleCache) {
				OnButtonDown_GCHandleCache.Add(swigCPtr.Handle, gch);
			}
		}
		if (SwigDerivedClassHasMethod("onButtonLongPressed", OnButtonLongPressed_types)) {
			lock(OnButtonLongPressed_GCHandleCache) {
				OnButtonLongPressed_GCHandleCache.Add(swigCPtr.Handle, gch);
			}
		}
		if (SwigDerivedClassHasMethod("onButtonUp", OnButtonUp_types)) {
			lock(OnButtonUp_GCHandleCache) {
				OnButtonUp_GCHandleCache.Add(swigCPtr.Handle, gch);
			}
		}
		NativeBindings.IButtonListenerProxy_director_connect(swigCPtr, OnButtonDownDelegate, OnButtonLongPressedDelegate, OnButtonUpDelegate);
	}

	/// <summary>
	/// Remove returns false for absent keys, so events that were never registered are harmless;
	/// freeing gch lets the wrapper be collected.
	/// </summary>
	private void swigDirectorDisconnect() {
		lock(OnButtonDown_GCHandleCache) {
			OnButtonDown_GCHandleCache.Remove(swigCPtr.Handle);
		}
		lock(OnButtonLongPressed_GCHandleCache) {
			OnButtonLongPressed_GCHandleCache.Remove(swigCPtr.Handle);
		}
		lock(OnButtonUp_GCHandleCache) {
			OnButtonUp_GCHandleCache.Remove(swigCPtr.Handle);
		}
		if (gch.IsAllocated) {
			gch.Free();
		}
	}

	/// <summary>
	/// The lock covers only the lookup and the virtual call runs outside it; if the address was
	/// never registered for this event, the indexer throws KeyNotFoundException.
	/// </summary>
	private static void OnButtonDown(IntPtr intPtr, int type) {
		GCHandle gch = new GCHandle(); 
		IButtonListenerProxy target;
		lock(OnButtonDown_GCHandleCache) {
			gch = OnButtonDown_GCHandleCache[intPtr];
			target = (IButtonListenerProxy)gch.Target;
		}
		target.onButtonDown((ButtonTypeProxy)type);
	}

	private static void OnButtonLongPressed(IntPtr intPtr, int type) {
		GCHandle gch = new GCHandle(); 
		IButtonListenerProxy target;
		lock(OnButtonLongPressed_GCHandleCache) {
			gch = OnButtonLongPressed_GCHandleCache[intPtr];
			target = (IButtonListenerProxy)gch.Target;
		}
		target.onButtonLongPressed((ButtonTypeProxy)type);
	}

	private static void OnButtonUp(IntPtr intPtr, int type) {
		GCHandle gch = new GCHandle(); 
		IButtonListenerProxy target;
		lock(OnButtonUp_GCHandleCache) {
			gch = OnButtonUp_GCHandleCache[intPtr];
			target = (IButtonListenerProxy)gch.Target;
		}
		target.onButtonUp((ButtonTypeProxy)type);
	}

}

}
