/*
 * Wraps a native target object on the same pattern as the other target proxies, but adds no
 * operations of its own; it only manages the handle, disposal and equality.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	using System;
	using System.Runtime.InteropServices;

	public class IBrimetoActiveTrack360TargetProxy : IPrismIdTargetProxy
	{
		private HandleRef swigCPtr;

		internal IBrimetoActiveTrack360TargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IBrimetoActiveTrack360TargetProxySWIGUpcast(cPtr), cMemoryOwn)
		{
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(IBrimetoActiveTrack360TargetProxy obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~IBrimetoActiveTrack360TargetProxy()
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
						NativeBindings.delete_IBrimetoActiveTrack360TargetProxy(swigCPtr);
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
				IBrimetoActiveTrack360TargetProxy o = obj as IBrimetoActiveTrack360TargetProxy;
				if (ReferenceEquals(o, null))
				{
					equal = false;
				}
				else
				{
					// Distinct wrappers around the same native address compare equal, while null
					// or a different wrapper type is never equal.
					equal = ((IBrimetoActiveTrack360TargetProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
				}
			}

			return equal;
		}

		public override int GetHashCode()
		{
			// The address is truncated to 32 bits, so an address of 0x100000010 hashes to 16;
			// wrappers that compare equal still share a hash.
			return (int)swigCPtr.Handle.ToInt64();
		}
	}
}
