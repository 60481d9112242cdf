/*
 * Wraps a native target changed event object that is built from an ITargetProxy and hands that
 * target back through getTarget. Equality and hashing use the native pointer address, so two
 * proxies count as equal when they refer to the same native object.
 */
using System;
using System.Runtime.InteropServices;



namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	public class TargetChangedEventProxy : System.IDisposable {
		private global::System.Runtime.InteropServices.HandleRef swigCPtr;
		protected bool swigCMemOwn;

		internal TargetChangedEventProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
			swigCMemOwn = cMemoryOwn;
			swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
		}

		internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(TargetChangedEventProxy obj) {
			return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
		}

		~TargetChangedEventProxy() {
			Dispose();
		}

		public virtual void Dispose() {
			lock(this) {
				if(swigCPtr.Handle != global::System.IntPtr.Zero) {
					if(swigCMemOwn) {
						swigCMemOwn = false;
						NativeBindings.delete_TargetChangedEventProxy(swigCPtr);
					}
					swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
				}
				global::System.GC.SuppressFinalize(this);
			}
		    }


  /// <summary>
  /// Two disposed proxies both hold a zero handle and therefore compare equal.
  /// </summary>
  public override bool Equals(object obj) {
	bool equals = false;
	if (obj is TargetChangedEventProxy)
		equals = (swigCPtr.Handle.ToInt64() == ((TargetChangedEventProxy)obj).swigCPtr.Handle.ToInt64());

	return equals;
  }

  public override int GetHashCode() {
    // In a 64-bit process the cast keeps only the low 32 bits of the address, so distinct objects
    // can share a hash code while Equals still compares the full value.
    return (int)swigCPtr.Handle.ToInt64();
  }

    public TargetChangedEventProxy(ITargetProxy target) : this(NativeBindings.new_TargetChangedEventProxy(ITargetProxy.GetHandle(target)), true) {
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
    }

    public ITargetProxy getTarget() {
      // The returned target is created with ownership false, so disposing it never deletes the
      // native target.
      ITargetProxy ret = new ITargetProxy(NativeBindings.TargetChangedEventProxy_getTarget(swigCPtr), false);
      if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
      return ret;
    }

	}
}
