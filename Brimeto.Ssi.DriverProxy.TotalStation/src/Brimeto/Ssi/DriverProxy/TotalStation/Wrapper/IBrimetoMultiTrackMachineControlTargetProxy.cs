/*
 * Wraps a native target object derived from IPrismIdTargetProxy, adding only handle ownership,
 * disposal and address-based equality.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	using System;
	using System.Runtime.InteropServices;

	public class IBrimetoMultiTrackMachineControlTargetProxy : IPrismIdTargetProxy
	{
		private HandleRef swigCPtr;

		internal IBrimetoMultiTrackMachineControlTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IBrimetoMultiTrackMachineControlTargetProxySWIGUpcast(cPtr), cMemoryOwn)
		{
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(IBrimetoMultiTrackMachineControlTargetProxy obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~IBrimetoMultiTrackMachineControlTargetProxy()
		{
			Dispose();
		}

		public override void Dispose()
		{
			// Locking the wrapper makes concurrent Dispose calls check and change the ownership
			// flag and handle as one step.
			lock (this)
			{
				if (swigCPtr.Handle != IntPtr.Zero)
				{
					if (swigCMemOwn)
					{
						swigCMemOwn = false;
						NativeBindings.delete_IBrimetoMultiTrackMachineControlTargetProxy(swigCPtr);
					}

					swigCPtr = new HandleRef(null, IntPtr.Zero);
				}

				// SuppressFinalize runs even when the handle was already zero, and base.Dispose
				// runs last, so the base class's cleanup comes after this class's handle is
				// cleared.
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
				IBrimetoMultiTrackMachineControlTargetProxy o = obj as IBrimetoMultiTrackMachineControlTargetProxy;
				if (ReferenceEquals(o, null))
				{
					equal = false;
				}
				else
				{
					equal = ((IBrimetoMultiTrackMachineControlTargetProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
				}
			}

			return equal;
		}

		public override int GetHashCode()
		{
			return (int)swigCPtr.Handle.ToInt64();
		}
	}
}
