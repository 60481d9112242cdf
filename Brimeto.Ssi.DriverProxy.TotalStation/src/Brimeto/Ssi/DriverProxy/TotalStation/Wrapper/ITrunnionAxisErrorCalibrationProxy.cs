/*
 * Wraps a native calibration object and offers a static lookup that obtains one from a general
 * calibration container. The lookup hands the container's handle to NativeBindings and wraps
 * whatever pointer comes back without taking ownership, so disposing the result never deletes the
 * native object.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	using System;
	using System.Runtime.InteropServices;
	using Brimeto.Ssi.DriverProxy.Common.Wrapper;

	public class ITrunnionAxisErrorCalibrationProxy : ICalibrationContainerProxy
	{
		private HandleRef swigCPtr;

		internal ITrunnionAxisErrorCalibrationProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITrunnionAxisErrorCalibrationProxySWIGUpcast(cPtr), cMemoryOwn)
		{
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(ITrunnionAxisErrorCalibrationProxy obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~ITrunnionAxisErrorCalibrationProxy()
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
						NativeBindings.delete_ITrunnionAxisErrorCalibrationProxy(swigCPtr);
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
				ITrunnionAxisErrorCalibrationProxy o = obj as ITrunnionAxisErrorCalibrationProxy;
				if (ReferenceEquals(o, null))
				{
					equal = false;
				}
				else
				{
					equal = ((ITrunnionAxisErrorCalibrationProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
				}
			}

			return equal;
		}

		public override int GetHashCode()
		{
			return (int)swigCPtr.Handle.ToInt64();
		}

		public static ITrunnionAxisErrorCalibrationProxy getTrunnionAxisErrorCalibration(ICalibrationContainerProxy iObj)
		{
			// A null container becomes a zero handle through getCPtr, and that handle is passed to
			// the native lookup as it is.
			IntPtr cPtr = NativeBindings.ITrunnionAxisErrorCalibrationProxy_getTrunnionAxisErrorCalibration(ICalibrationContainerProxy.getCPtr(iObj));
			// A zero pointer yields null instead of a wrapper, so callers must check the result; a
			// non-null result holds the pointer with ownership false.
			ITrunnionAxisErrorCalibrationProxy ret = (cPtr == IntPtr.Zero) ? null : new ITrunnionAxisErrorCalibrationProxy(cPtr, false);
			// The pending exception is checked only after the wrapper is built, so a failing
			// lookup still throws even when a pointer came back.
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return ret;
		}
	}
}
