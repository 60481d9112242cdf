using Brimeto.Ssi.Interfaces.TotalStation;
using System;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// Base-class for the idle angles interface.
    /// </summary>
    public abstract class SsiIdleAnglesBase : ISsiIdleAngles
    {
        /// <remarks>
        /// The <see cref="StreamingStateChanged"/> event is never raised by default.
        /// If subclasses implement streaming, they must raise this event
        /// if the streaming state changes.
        /// </remarks>
        /// <inheritdoc />
        public event EventHandler<Brimeto.Ssi.Interfaces.StreamingStateChangedEventArgs>? StreamingStateChanged;

        /// <summary>
        /// Starts as unavailable, so a stream is reported only once a subclass sets the state
        /// through the protected setter.
        /// </summary>
        private Brimeto.Ssi.Interfaces.StreamingState _currentStreamingState =
            Brimeto.Ssi.Interfaces.StreamingState.IdleAnglesUnavailable;
        /// <summary>
        /// The current streaming state.
        /// </summary>
        /// <value>
        /// The current streaming state.
        /// </value>
        public Brimeto.Ssi.Interfaces.StreamingState CurrentStreamingState {
            get {
                return _currentStreamingState;
            }
            /// <summary>
            /// Access to the current streaming state.
            /// </summary>
            /// <value>
            /// The current idle angles streaming state.
            /// </value>
            protected set {
                // The event is raised on every assignment, even when the new value equals the old
                // one, so listeners may see repeated states.
                _currentStreamingState = value;
                OnStreamingStateChanged(this,
                    new Brimeto.Ssi.Interfaces.StreamingStateChangedEventArgs(value));
            }
        }

        /// <inheritdoc />
        public virtual event EventHandler<Ssi.Interfaces.TotalStation.IdleAnglesEventArgs>? IdleAnglesChanged;

        private void OnStreamingStateChanged(object sender,
            Ssi.Interfaces.StreamingStateChangedEventArgs e)
        {
            // The null-conditional call makes raising safe when nobody has subscribed.
            StreamingStateChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="IdleAnglesChanged"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="IdleAnglesEventArgs"/> instance containing the event data.</param>
        protected virtual void OnIdleAnglesChanged(object sender, Ssi.Interfaces.TotalStation.IdleAnglesEventArgs e)
        {
            // Subclasses overriding this must call the base method or subscribers to
            // IdleAnglesChanged are never notified.
            IdleAnglesChanged?.Invoke(sender, e);
        }

        /// <inheritdoc />
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeTotalStation.IdleAngles;

        /// <inheritdoc />
        public virtual IAsyncResult BeginGetIdleAngles(AsyncCallback callback, object? state)
        {
            // The Begin/End pairs are thin wrappers: the work is always done by the abstract
            // synchronous method, run through AsyncHelper.
            return AsyncHelper.BeginMethod(GetIdleAngles, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginGetIdleAngles(AsyncCallback callback)
        {
            // The overload without state passes null, so callers relying on AsyncState get null
            // back.
            return BeginGetIdleAngles(callback, null);
        }

        /// <inheritdoc />
        public virtual Brimeto.Ssi.SphericalAngles EndGetIdleAngles(IAsyncResult asyncResult)
        {
            // The result type requested here must match what GetIdleAngles returns; any exception
            // from the worker surfaces when End is called.
            return AsyncHelper.EndMethod<Brimeto.Ssi.SphericalAngles>(asyncResult);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginStartStreamingIdleAngles(AsyncCallback? asyncCallback, object? state)
        {
            // Starting and stopping go through the same helper, so the order in which they run is
            // left to AsyncHelper and the subclass.
            return AsyncHelper.BeginMethod(StartStreamingIdleAngles, asyncCallback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginStartStreamingIdleAngles(AsyncCallback? asyncCallback)
        {
            return BeginStartStreamingIdleAngles(asyncCallback, null);
        }

        /// <inheritdoc />
        public virtual void EndStartStreamingIdleAngles(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginStopStreamingIdleAngles(AsyncCallback? asyncCallback, object? state)
        {
            return AsyncHelper.BeginMethod(StopStreamingIdleAngles, asyncCallback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginStopStreamingIdleAngles(AsyncCallback? asyncCallback)
        {
            return BeginStopStreamingIdleAngles(asyncCallback, null);
        }

        /// <inheritdoc />
        public virtual void EndStopStreamingIdleAngles(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc />
        public abstract Brimeto.Ssi.SphericalAngles GetIdleAngles();

        /// <inheritdoc />
        public abstract void StartStreamingIdleAngles();

        /// <inheritdoc />
        public abstract void StopStreamingIdleAngles();
    }
}
