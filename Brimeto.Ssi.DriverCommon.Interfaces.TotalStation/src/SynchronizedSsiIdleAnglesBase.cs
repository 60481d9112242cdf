using System;
using System.Threading;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// This stands for a 'synchronized' <see cref="ISsiIdleAngles" /> interface.
    /// Its implementations are 'synchronized', because their blocking methods, i.e. they do not return
    /// until the implementation has either finished or raised an internal timeout.
    /// </summary>
    public abstract class SynchronizedSsiIdleAnglesBase : SsiIdleAnglesBase
    {
        /// <summary>
        /// Signals that a start of streaming has finished, so a stop waits for it instead of
        /// running alongside.
        /// </summary>
        private ManualResetEvent? _streamIdleAnglesCompleted;

        /// <summary>
        /// This gets the most recent idle angles. This gets invoked
        /// when calling <see cref="GetIdleAngles" /> synchronously.
        /// </summary>
        /// <returns>The most recent idle angles.</returns>
        protected abstract SphericalAngles GetIdleAnglesSynchronized();

        /// <summary>
        /// This begins the streaming of idle angles, synchronously.
        /// This gets invoked when calling <see cref="StartStreamingIdleAngles" />.
        /// </summary>
        protected abstract void StartStreamingIdleAnglesSynchronized();

        /// <summary>
        /// This stops the streaming of idle angles, synchronously.
        /// This gets invoked when calling <see cref="StopStreamingIdleAngles" />.
        /// </summary>
        protected abstract void StopStreamingIdleAnglesSynchronized();

        /// <inheritdoc />
        public sealed override IAsyncResult BeginGetIdleAngles(AsyncCallback callback, object? state)
        {
            // Sealed so subclasses cannot change the wrapping; they implement the Synchronized
            // methods instead.
            return base.BeginGetIdleAngles(callback, state);
        }

        /// <inheritdoc />
        public sealed override IAsyncResult BeginStopStreamingIdleAngles(AsyncCallback? asyncCallback, object? state)
        {
            return base.BeginStopStreamingIdleAngles(asyncCallback, state);
        }

        /// <inheritdoc />
        public sealed override SphericalAngles EndGetIdleAngles(IAsyncResult asyncResult)
        {
            return base.EndGetIdleAngles(asyncResult);
        }

        /// <inheritdoc />
        public sealed override void EndStartStreamingIdleAngles(IAsyncResult asyncResult)
        {
            base.EndStartStreamingIdleAngles(asyncResult);
        }

        /// <inheritdoc />
        public sealed override void EndStopStreamingIdleAngles(IAsyncResult asyncResult)
        {
            base.EndStopStreamingIdleAngles(asyncResult);
        }

        /// <inheritdoc />
        public sealed override IAsyncResult BeginStartStreamingIdleAngles(AsyncCallback? asyncCallback, object? state)
        {
            // A handle left from an earlier start is waited on and then closed before it is
            // replaced, so handles do not pile up, a stop waiting on it is released first and an
            // earlier start still pending cannot signal the new handle. It is held in a local, as
            // the released stop clears the field.
            var earlier = _streamIdleAnglesCompleted;
            if (earlier != null)
            {
                earlier.WaitOne();
                earlier.Close();
            }

            // Created unsignalled before the work is queued, so a stop issued right after Begin
            // waits for the start.
            _streamIdleAnglesCompleted = new ManualResetEvent(false);

            return base.BeginStartStreamingIdleAngles(asyncCallback, state);
        }

        /// <inheritdoc />
        public sealed override SphericalAngles GetIdleAngles()
        {
            // Sealed so the synchronous call always goes through the Synchronized method.
            return GetIdleAnglesSynchronized();
        }

        /// <inheritdoc />
        public sealed override void StartStreamingIdleAngles()
        {
            // A direct synchronous call has no handle from Begin, so one is created here.
            if (_streamIdleAnglesCompleted == null)
            {
                _streamIdleAnglesCompleted = new ManualResetEvent(false);
            }

            // Set in finally so a failing start still releases a waiting stop instead of blocking
            // it forever.
            try
            {
                StartStreamingIdleAnglesSynchronized();
            }
            finally
            {
                _streamIdleAnglesCompleted.Set();
            }
        }

        /// <inheritdoc />
        public sealed override void StopStreamingIdleAngles()
        {
            // Without a handle no start is pending and the stop proceeds at once.
            if (_streamIdleAnglesCompleted != null)
            {
                // Wait until the start of the streaming has completed before stopping.
                _streamIdleAnglesCompleted.WaitOne();
                // The handle is closed and cleared after the wait, so a later stop does not wait
                // on a disposed handle.
                _streamIdleAnglesCompleted.Close();
                _streamIdleAnglesCompleted = null;
            }

            // Runs whether or not a start was ever made.
            StopStreamingIdleAnglesSynchronized();
        }
        
        /// <inheritdoc />
        protected sealed override void OnIdleAnglesChanged(object sender, Ssi.Interfaces.TotalStation.IdleAnglesEventArgs e)
        {
            // Sealed so subclasses cannot stop the event from being raised.
            base.OnIdleAnglesChanged(sender, e);
        }
    }
}
