using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Base implementation for instruments supporting the interface ISsiTracking.
    /// Implements a local default tracking state.
    /// </summary>
    public abstract class SsiTrackingBase : ISsiTracking
    {
        /// <summary>
        /// The current tracking state
        /// </summary>
        private TrackingState _currentTrackState = TrackingState.Idle;

        /// <summary>
        /// See <see cref="ISsiTracking.TrackingStateChanged"/>
        /// </summary>
        public virtual event EventHandler<TrackingStateChangedEventArgs> TrackingStateChanged;

        /// <summary>
        /// See <see cref="ISsiTracking.TrackingState"/>
        /// </summary>
        public virtual TrackingState TrackingState
        {
            // Reads return the last value stored through the setter; the state starts as Idle
            // until a subclass assigns another.
            get { return _currentTrackState; }
            protected set
            {
                // The field is written before the event fires, so handlers that read TrackingState
                // already see the new value.
                _currentTrackState = value;
                // The event fires on every assignment, even when the value equals the current
                // state; subclasses that only want real transitions must compare first.
                OnTrackingStateChanged(this, new TrackingStateChangedEventArgs(value));
            }
        }

        /// <summary>
        /// See <see cref="ISsiTracking.NewTrackingObservations"/>
        /// </summary>
        public virtual event EventHandler<TrackingObservationsEventArgs> NewTrackingObservations;

        /// <summary>
        /// See <see cref="ISsiTracking.IsSupported"/>
        /// </summary>
        public virtual bool IsSupported(TrackingMode mode)
        {
            // Each call enumerates the subclass list afresh, so the answer follows whatever
            // ListSupportedTrackingModes returns at that moment.
            return ListSupportedTrackingModes().Contains(mode);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.ListSupportedTrackingModes"/>
        /// </summary>
        public abstract IEnumerable<TrackingMode> ListSupportedTrackingModes();

        /// <summary>
        /// See <see cref="ISsiTracking.IsTargetSupported(Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget)"/>
        /// </summary>
        public abstract bool IsTargetSupported(ITarget target);

        /// <summary>
        /// See <see cref="ISsiTracking.IsTargetSupported(Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget,Brimeto.Ssi.Interfaces.TotalStation.Observations.TrackingMode)"/>
        /// </summary>
        public abstract bool IsTargetSupported(ITarget target, TrackingMode speed);

        /// <summary>
        /// See <see cref="ISsiTracking.BeginStartTracking(System.AsyncCallback,object)"/>
        /// </summary>
        public virtual IAsyncResult BeginStartTracking(AsyncCallback callback, object state)
        {
            // The abstract StartTracking is handed to AsyncHelper, so subclasses implement only
            // the synchronous form and get the Begin/End pair for free.
            return AsyncHelper.BeginMethod(StartTracking, callback, state);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.BeginStartTracking(System.AsyncCallback)"/>
        /// </summary>
        public virtual IAsyncResult BeginStartTracking(AsyncCallback callback)
        {
            // A null state object is passed through, so both overloads share one code path.
            return BeginStartTracking(callback, null);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.StartTracking()"/>
        /// </summary>
        public abstract void StartTracking();

        /// <summary>
        /// See <see cref="ISsiTracking.BeginStartTracking(Brimeto.Ssi.Interfaces.TotalStation.Observations.TrackingMode,System.AsyncCallback,object)"/>
        /// </summary>
        public virtual IAsyncResult BeginStartTracking(TrackingMode speed, AsyncCallback callback, object state)
        {
            // The speed is bound to the StartTracking(TrackingMode) overload, not the
            // parameterless one.
            return AsyncHelper.BeginMethod<TrackingMode>(StartTracking, speed, callback, state);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.BeginStartTracking(Brimeto.Ssi.Interfaces.TotalStation.Observations.TrackingMode,System.AsyncCallback)"/>
        /// </summary>
        public virtual IAsyncResult BeginStartTracking(TrackingMode speed, AsyncCallback callback)
        {
            return BeginStartTracking(speed, callback, null);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.StartTracking(Brimeto.Ssi.Interfaces.TotalStation.Observations.TrackingMode)"/>
        /// </summary>
        public abstract void StartTracking(TrackingMode speed);

        /// <summary>
        /// See <see cref="ISsiTracking.EndStartTracking"/>
        /// </summary>
        public virtual void EndStartTracking(IAsyncResult asyncResult)
        {
            // Start and stop completions both go through AsyncHelper.EndMethod, so the result must
            // come from the matching Begin call of this class.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.BeginStopTracking(System.AsyncCallback,object)"/>
        /// </summary>
        public virtual IAsyncResult BeginStopTracking(AsyncCallback callback, object state)
        {
            return AsyncHelper.BeginMethod(StopTracking, callback, state);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.BeginStopTracking(System.AsyncCallback)"/>
        /// </summary>
        public virtual IAsyncResult BeginStopTracking(AsyncCallback callback)
        {
            return BeginStopTracking(callback, null);
        }

        /// <summary>
        /// See <see cref="ISsiTracking.StopTracking"/>
        /// </summary>
        public abstract void StopTracking();

        /// <summary>
        /// See <see cref="ISsiTracking.EndStopTracking"/>
        /// </summary>
        public virtual void EndStopTracking(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Notifies about a changed tracking state
        /// </summary>
        /// <param name="sender">Logical creator of the event</param>
        /// <param name="e">Event arguments, informs the receiver about the new tracking state</param>
        private void OnTrackingStateChanged(object sender, TrackingStateChangedEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null dereference.
            var handler = TrackingStateChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Notifies about new tracking observations <see cref="TrackingObservationsEventArgs"/>
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnNewTrackingObservations(TrackingObservationsEventArgs e)
        {
            // Same local copy as for state changes; the sender here is always this instance, while
            // the state event takes an explicit sender.
            var handler = NewTrackingObservations;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// See <see cref="ISsiInterface.InterfaceType"/>
        /// </summary>
        public InterfaceType InterfaceType { get { return InterfaceTypeTotalStation.Tracking; } }
    }
}
