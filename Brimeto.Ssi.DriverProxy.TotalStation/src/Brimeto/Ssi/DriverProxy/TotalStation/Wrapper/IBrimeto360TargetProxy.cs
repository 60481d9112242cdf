/*
 * Wraps a native target object that has check-ID modes, so managed code can read, set and query
 * those modes through NativeBindings calls on the stored handle. Each call passes the handle and
 * then throws any exception the native side left pending in ExceptionState. Dispose frees the
 * native object only when this wrapper owns it, then hands over to the base class.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	using System;
	using System.Runtime.InteropServices;

	public class IBrimeto360TargetProxy : IPrismIdTargetProxy
	{
		private HandleRef swigCPtr;

		/// <summary>
		/// The base class receives the pointer converted by the upcast call, while this class keeps
		/// the pointer as given; the HandleRef ties it to this wrapper so the wrapper stays alive
		/// while a native call uses it.
		/// </summary>
		internal IBrimeto360TargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IBrimeto360TargetProxySWIGUpcast(cPtr), cMemoryOwn)
		{
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(IBrimeto360TargetProxy obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~IBrimeto360TargetProxy()
		{
			Dispose();
		}

		public override void Dispose()
		{
			lock (this)
			{
				if (swigCPtr.Handle != IntPtr.Zero)
				{
					// The ownership flag is cleared before the delete call, so a second Dispose,
					// such as one from the finalizer, finds the handle zero and never deletes
					// twice.
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						NativeBindings.delete_IBrimeto360TargetProxy(swigCPtr);
					}

					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}

				GC.SuppressFinalize(this);
				base.Dispose();
			}
		}

		public override bool Equals(object obj)
		{
			bool equal;
			if (ReferenceEquals(this, obj))
			{
				equal = true;
			}
			else
			{
				IBrimeto360TargetProxy o = obj as IBrimeto360TargetProxy;
				if (ReferenceEquals(o, null))
				{
					equal = false;
				}
				else
				{
					equal = ((IBrimeto360TargetProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
				}
			}

			return equal;
		}

		public override int GetHashCode()
		{
			return (int)swigCPtr.Handle.ToInt64();
		}

		public virtual Brimeto360CheckIdModeProxy getCheckIdMode()
		{
			int ret = NativeBindings.IBrimeto360TargetProxy_getCheckIdMode(swigCPtr);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			// The native int is cast without a range check, so a value outside the enum's named
			// members comes back as an unnamed enum value.
			return (Brimeto360CheckIdModeProxy)ret;
		}

		public virtual void setCheckIdMode(Brimeto360CheckIdModeProxy idMode)
		{
			NativeBindings.IBrimeto360TargetProxy_setCheckIdMode(swigCPtr, (int)idMode);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
		}

		public virtual Brimeto360CheckIdModeVector listSupportedCheckIdModes()
		{
			Brimeto360CheckIdModeVector ret = new Brimeto360CheckIdModeVector(NativeBindings.IBrimeto360TargetProxy_listSupportedCheckIdModes(swigCPtr), true);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return ret;
		}

		public virtual bool isCheckIdModeSupported(Brimeto360CheckIdModeProxy checkIdMode)
		{
			bool ret = NativeBindings.IBrimeto360TargetProxy_isCheckIdModeSupported(swigCPtr, (int)checkIdMode);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return ret;
		}
	}
}
