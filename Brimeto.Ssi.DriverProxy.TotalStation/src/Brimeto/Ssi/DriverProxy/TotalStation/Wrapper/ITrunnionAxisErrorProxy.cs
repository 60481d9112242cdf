/*
 * Wraps a native instrument error object that reports an angle, and offers a static lookup that
 * obtains one from a general instrument error. getAngle reads the value through NativeBindings on
 * the stored handle and rethrows any pending native exception. The lookup wraps the returned
 * pointer without ownership, so disposing the result leaves the native object alone.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
	using System;
	using System.Runtime.InteropServices;
	using Brimeto.Ssi.DriverProxy.Common.Wrapper;

	public class ITrunnionAxisErrorProxy : IInstrumentErrorProxy
	{
		private HandleRef swigCPtr;

		internal ITrunnionAxisErrorProxy(IntPtr cPtr, bool cMemoryOwn) : base(NativeBindings.ITrunnionAxisErrorProxySWIGUpcast(cPtr), cMemoryOwn)
		{
			swigCPtr = new HandleRef(this, cPtr);
		}

		internal static HandleRef getCPtr(ITrunnionAxisErrorProxy obj)
		{
			return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
		}

		~ITrunnionAxisErrorProxy()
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
						NativeBindings.delete_ITrunnionAxisErrorProxy(swigCPtr);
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
				ITrunnionAxisErrorProxy o = obj as ITrunnionAxisErrorProxy;
				if (ReferenceEquals(o, null))
				{
					equal = false;
				}
				else
				{
					equal = ((ITrunnionAxisErrorProxy)obj).swigCPtr.Handle.ToInt64() == swigCPtr.Handle.ToInt64();
				}
			}

			return equal;
		}

		public override int GetHashCode()
		{
			return (int)swigCPtr.Handle.ToInt64();
		}

		public virtual double getAngle()
		{
			// The double is returned exactly as the native code gives it; no unit conversion or
			// range check happens here.
			double ret = NativeBindings.ITrunnionAxisErrorProxy_getAngle(swigCPtr);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return ret;
		}

		public static ITrunnionAxisErrorProxy getTrunnionAxisError(IInstrumentErrorProxy iObj)
		{
			IntPtr cPtr = NativeBindings.ITrunnionAxisErrorProxy_getTrunnionAxisError(IInstrumentErrorProxy.getCPtr(iObj));
			// A zero pointer yields null; otherwise the wrapper is built with ownership false
			// before the pending exception is checked.
			ITrunnionAxisErrorProxy ret = (cPtr == IntPtr.Zero) ? null : new ITrunnionAxisErrorProxy(cPtr, false);
			if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
			return ret;
		}
	}
}
