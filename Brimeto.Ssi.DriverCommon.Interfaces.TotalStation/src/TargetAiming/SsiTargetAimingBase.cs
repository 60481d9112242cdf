/*
 * Leaves the listing, creating, getting and setting of lock-on aiming parameters to subclasses,
 * and builds the support check and the asynchronous Begin/End pairs on top of those abstract
 * members. Each Begin method hands the synchronous get or set to AsyncHelper along with the
 * caller's callback and state. The matching End method takes the returned IAsyncResult to finish
 * the call and, for a get, to yield the parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.TargetAiming;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.TargetAiming {
	/// <summary>
	///     SSI base implementation of SSI interface for lock-on aiming.
	/// </summary>
	public abstract class SsiTargetAimingBase
		: ISsiTargetAimingBeta {

		#region Implementation of ISsiTargetAiming

		public abstract IEnumerable<TargetAimingParameterType> ListSupportedParameterTypes ();

		public abstract ITargetAimingParameter CreateParameter (TargetAimingParameterType parameterType);

		public abstract void SetTargetAimingParameter (ITargetAimingParameter parameter);
		public abstract ITargetAimingParameter GetTargetAimingParameter (TargetAimingParameterType parameter);

		#endregion

		#region Implementation of ISsiInterface

		public InterfaceType InterfaceType { get { return InterfaceTypeTotalStation.TargetAiming; } }

		#endregion

		#region Implementation of ISsiTargetAimingBase

		public virtual bool IsSupported (TargetAimingParameterType type) {
			// The subclass is asked for its list on every call, and the answer is false when that
			// list is empty.
			return ListSupportedParameterTypes ().Contains (type);
		}

		public virtual IAsyncResult BeginSetTargetAimingParameter (ITargetAimingParameter parameter, AsyncCallback callback,
			object state) {
			return AsyncHelper.BeginMethod<ITargetAimingParameter> (SetTargetAimingParameter, parameter, callback, state);
		}

		public virtual IAsyncResult BeginSetTargetAimingParameter (ITargetAimingParameter parameter,
			AsyncCallback callback) {
			// This shorter overload passes null as the state.
			return BeginSetTargetAimingParameter (parameter, callback, null);
		}

		public virtual void EndSetTargetAimingParameter (IAsyncResult asyncResult) {
			AsyncHelper.EndMethod (asyncResult);
		}

		public virtual IAsyncResult BeginGetTargetAimingParameter (TargetAimingParameterType parameter,
			AsyncCallback callback, object state) {
			// The type arguments match GetTargetAimingParameter's input type and result type.
			return AsyncHelper.BeginMethod<TargetAimingParameterType, ITargetAimingParameter> (GetTargetAimingParameter,
				parameter, callback, state);
		}

		public virtual IAsyncResult BeginGetTargetAimingParameter (TargetAimingParameterType parameter,
			AsyncCallback callback) {
			return BeginGetTargetAimingParameter (parameter, callback, null);
		}

		public virtual ITargetAimingParameter EndGetTargetAimingParameter (IAsyncResult asyncResult) {
			// Expects the IAsyncResult from BeginGetTargetAimingParameter, whose result type is
			// the one requested here.
			return AsyncHelper.EndMethod<ITargetAimingParameter> (asyncResult);
		}

		#endregion
	}
}
