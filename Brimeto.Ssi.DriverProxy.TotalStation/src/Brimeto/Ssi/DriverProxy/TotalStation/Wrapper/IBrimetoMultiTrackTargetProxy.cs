/*
 * Wraps a native target object with its own check-ID mode set, using a separate enum and vector
 * type from the other check-ID wrappers. Getters and setters pass the stored handle to
 * NativeBindings, then rethrow any exception left pending in ExceptionState, so a native failure
 * surfaces as a managed throw after the call returns.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	using System;
	using System.Runtime.InteropServices;

	public class IBrimetoMultiTrackTargetProxy : IPrismIdTargetProxy
	{
		private HandleRef swigCPtr;

		internal IBrimetoMultiTrackTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IBrimetoMultiTrackTargetProxySWIGUpcast(cPtr), cMemoryOwn)
		{
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(IBrimetoMultiTrackTargetProxy obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~IBrimetoMultiTrackTargetProxy()
		{
			Dispose();
		}

		public override void Dispose()
		{
			lock (this)
			{
				if (swigCPtr.Handle != IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						NativeBindings.delete_IBrimetoMultiTrackTargetProxy(swigCPtr);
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
				IBrimetoMultiTrackTargetProxy o = obj as IBrimetoMultiTrackTargetProxy;
				if (ReferenceEquals(o, null))
				{
					equal = false;
				}
				else
				{
					equal = ((IBrimetoMultiTrackTargetProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
				}
			}

			return equal;
		}

		public override int GetHashCode()
		{
			return (int)swigCPtr.Handle.ToInt64();
		}

		public virtual BrimetoMultiTrackCheckIdModeProxy getCheckIdMode()
		{
			int ret = NativeBindings.IBrimetoMultiTrackTargetProxy_getCheckIdMode(swigCPtr);
			// This check is what turns a native error into an exception; without it, the returned
			// int would be cast and used as if it were valid.
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return (BrimetoMultiTrackCheckIdModeProxy)ret;
		}

		public virtual void setCheckIdMode(BrimetoMultiTrackCheckIdModeProxy idMode)
		{
			// The mode crosses as its int value, the reverse of the cast used in getCheckIdMode.
			NativeBindings.IBrimetoMultiTrackTargetProxy_setCheckIdMode(swigCPtr, (int)idMode);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
		}

		public virtual BrimetoMultiTrackCheckIdModeVector listSupportedCheckIdModes()
		{
			// The vector wrapper is created with the owning flag set, unlike the non-owning
			// wrappers returned by the static lookups, and it is built before the
			// pending-exception check runs.
			BrimetoMultiTrackCheckIdModeVector ret = new BrimetoMultiTrackCheckIdModeVector(NativeBindings.IBrimetoMultiTrackTargetProxy_listSupportedCheckIdModes(swigCPtr), true);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return ret;
		}

		public virtual bool isCheckIdModeSupported(BrimetoMultiTrackCheckIdModeProxy checkIdMode)
		{
			// Lets a caller test one mode without fetching the whole list from
			// listSupportedCheckIdModes.
			bool ret = NativeBindings.IBrimetoMultiTrackTargetProxy_isCheckIdModeSupported(swigCPtr, (int)checkIdMode);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return ret;
		}
	}
}
