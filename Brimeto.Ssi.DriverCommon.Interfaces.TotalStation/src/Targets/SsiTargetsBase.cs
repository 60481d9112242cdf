/*
 * Leaves the target list and the get, set and create operations to subclasses, and adds a support
 * check, asynchronous Begin/End wrappers around GetTarget and SetTarget through AsyncHelper, and a
 * TargetChanged event. Subclasses announce a new target through the protected OnTargetChanged.
 */
using System;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets {
	/// <summary>
	///     SSI base implementation of SSI interface for targets.
	/// </summary>
	public abstract class SsiTargetsBase
		: ISsiTargets {

		#region Implementation of ISsiTargets

		public abstract System.Collections.Generic.IEnumerable<TargetType> ListSupportedTargetTypes ();

		public abstract ITarget GetTarget ();
		public abstract void SetTarget (ITarget target);
		public abstract ITarget CreateTarget (TargetType targetType);

		/// <summary>
		/// Only OnTargetChanged raises this event here.
		/// </summary>
		public virtual event EventHandler<TargetChangedEventArgs> TargetChanged;

		public virtual bool IsSupported (TargetType type) {
			return ListSupportedTargetTypes ().Contains (type);
		}

		#endregion

		#region Implementation of ISsi

		public virtual IAsyncResult BeginGetTarget (AsyncCallback callback, object state) {
			// GetTarget takes no argument, so BeginMethod needs no type argument. The target comes
			// back through EndGetTarget.
			return AsyncHelper.BeginMethod (GetTarget, callback, state);
		}

		public virtual IAsyncResult BeginGetTarget (AsyncCallback callback) {
			return BeginGetTarget (callback, null);
		}

		public virtual ITarget EndGetTarget (IAsyncResult asyncResult) {
			return AsyncHelper.EndMethod<ITarget> (asyncResult);
		}

		public virtual IAsyncResult BeginSetTarget (ITarget target, AsyncCallback callback, object state) {
			return AsyncHelper.BeginMethod<ITarget> (SetTarget, target, callback, state);
		}

		public virtual IAsyncResult BeginSetTarget (ITarget target, AsyncCallback callback) {
			return BeginSetTarget (target, callback, null);
		}

		public virtual void EndSetTarget (IAsyncResult asyncResult) {
			AsyncHelper.EndMethod (asyncResult);
		}

		#endregion

		#region Protected methods to fire events

		/// <summary>
		///     Fires the TargetChanged event.
		/// </summary>
		/// <param name="newTarget">The new target.</param>
		protected virtual void OnTargetChanged (ITarget newTarget) {
			// Copying the delegate first means a handler removed on another thread after the null
			// check cannot cause a null call. The event args are built even when there are no
			// listeners.
			var handler = TargetChanged;
			var e = new TargetChangedEventArgs (newTarget);
			if (handler != null)
				handler (this, e);
		}

		#endregion

		#region Implementation of ISsiInterface

		public InterfaceType InterfaceType { get { return InterfaceTypeTotalStation.Target; } }

		#endregion
	}
}
