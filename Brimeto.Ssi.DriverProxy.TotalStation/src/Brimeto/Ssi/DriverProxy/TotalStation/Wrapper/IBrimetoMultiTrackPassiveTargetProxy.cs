/*
 * Wraps a native target object; unlike the sibling target wrappers it derives from
 * IPrismAdvancedTargetProxy, and it adds only handle, disposal and equality members.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	using System;
	using System.Runtime.InteropServices;

	public class IBrimetoMultiTrackPassiveTargetProxy : IPrismAdvancedTargetProxy
	{
		private HandleRef swigCPtr;

		internal IBrimetoMultiTrackPassiveTargetProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.IBrimetoMultiTrackPassiveTargetProxySWIGUpcast(cPtr), cMemoryOwn)
		{
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(IBrimetoMultiTrackPassiveTargetProxy obj)
		{
			// A null wrapper maps to a zero handle, so a native call given a null argument
			// receives a null pointer instead of raising a managed exception here.
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~IBrimetoMultiTrackPassiveTargetProxy()
		{
			// The finalizer reaches the same Dispose, which deletes the native object only if this
			// wrapper still owns it.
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
						NativeBindings.delete_IBrimetoMultiTrackPassiveTargetProxy(swigCPtr);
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
				IBrimetoMultiTrackPassiveTargetProxy o = obj as IBrimetoMultiTrackPassiveTargetProxy;
				if (ReferenceEquals(o, null))
				{
					equal = false;
				}
				else
				{
					equal = ((IBrimetoMultiTrackPassiveTargetProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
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
