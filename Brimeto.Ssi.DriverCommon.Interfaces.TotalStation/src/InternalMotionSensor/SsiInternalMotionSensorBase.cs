using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InternalMotionSensor
{
    /// <summary>
    /// Base implementation of <see cref="Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor.ISsiInternalMotionSensor"/>.
    /// </summary>
    public abstract class SsiInternalMotionSensorBase : ISsiInternalMotionSensor
    {

        #region Fields

        /// <summary>
        /// Backing field for the <see cref="StreamingState"/>.
        /// </summary>
        protected StreamingState CurrentStreamingState;


        #endregion


        #region Constructor

        /// <summary>Constructor</summary>
        protected SsiInternalMotionSensorBase()
        {
            // Going through the property setter rather than the field raises StreamingStateChanged
            // once during construction. No handlers can be attached yet, so that first
            // notification is never observed.
            StreamingState = StreamingState.Stopped;
        }

        #endregion


        #region Abstract methods

        /// <summary>
        /// Start motion sensor streaming functionality.
        /// </summary>
        public abstract void StartStreaming();

        /// <summary>
        /// Stop motion sensor streaming functionality.
        /// Attention: Sometimes not possible because streaming might be have been started or stopped outside the current 
        /// program context.
        /// </summary>
        public abstract void StopStreaming();

        #endregion


        #region ISsiInternalMotionSensor implementation 

        /// <summary>
        /// Occurs when the <see cref="StreamingStateChangedEventArgs.StreamingState"/> state has changed.
        /// </summary>
        public virtual event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;


        /// <summary>
        /// See <see cref="StreamingState"/>.
        /// </summary>
        public StreamingState StreamingState
        {
            get
            {
                return CurrentStreamingState;
            }
            protected set
            {
                // The field is written before the event is raised, so handlers that read
                // StreamingState see the new value. Every set raises the event, even when the
                // value is unchanged.
                CurrentStreamingState = value;

                // Notify state change
                OnStreamingStateChanged(this, new StreamingStateChangedEventArgs(value));
            }
        }



        /// <summary>
        /// Method to raise the <see cref="StreamingStateChanged"/> event. Make sure that the <see cref="StreamingState"/> 
        /// is set correctly.
        /// See <see cref="StreamingState"/>. 
        /// </summary>
        private void OnStreamingStateChanged(object sender, StreamingStateChangedEventArgs e)
        {
            // The null-conditional invoke means that raising the event with no subscribers does
            // nothing. The sender passed in is always this instance.
            StreamingStateChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Occurs when new motion observations are available. 
        /// </summary>
        public virtual event EventHandler<MotionObservationEventArgs> NewMotionObservations;

        /// <summary>
        /// Method to raise the <see cref="NewMotionObservations"/> event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void OnNewMotionObservations(object sender, MotionObservationEventArgs e)
        {
            // Derived sensors call this when readings arrive. Handlers run synchronously on
            // whichever thread the derived class uses to raise it.
            NewMotionObservations?.Invoke(sender, e);
        }

        #endregion


        #region ISsiInternalMotionSensor async implementation

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor.ISsiInternalMotionSensor.BeginStartStreaming" />
        public virtual IAsyncResult BeginStartStreaming(AsyncCallback callback, object state)
        {
            // The synchronous StartStreaming runs through AsyncHelper. Any exception it throws is
            // expected to surface when EndStartStreaming is called with this result.
            return AsyncHelper.BeginMethod(StartStreaming, callback, state);
        }

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor.ISsiInternalMotionSensor.BeginStartStreaming" />
        public virtual IAsyncResult BeginStartStreaming(AsyncCallback callback)
        {
            // Passes a null state object, so callers of this overload get null from
            // IAsyncResult.AsyncState.
            return BeginStartStreaming(callback, null);
        }

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor.ISsiInternalMotionSensor.EndStartStreaming" />
        public virtual void EndStartStreaming(IAsyncResult asyncResult)
        {
            // Must receive the IAsyncResult returned by BeginStartStreaming.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor.ISsiInternalMotionSensor.BeginStopStreaming" />
        public virtual IAsyncResult BeginStopStreaming(AsyncCallback callback, object state)
        {
            // Same pattern as BeginStartStreaming, wrapping StopStreaming.
            return AsyncHelper.BeginMethod(StopStreaming, callback, state);
        }

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor.ISsiInternalMotionSensor.BeginStopStreaming" />
        public virtual IAsyncResult BeginStopStreaming(AsyncCallback callback)
        {
            return BeginStopStreaming(callback, null);
        }

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor.ISsiInternalMotionSensor.EndStopStreaming" />
        public virtual void EndStopStreaming(IAsyncResult asyncResult)
        {
            // Must receive the IAsyncResult returned by BeginStopStreaming.
            AsyncHelper.EndMethod(asyncResult);
        }
        #endregion


        public InterfaceType InterfaceType
        {
            // Fixed value; every derived sensor reports itself as the internal motion sensor
            // interface type.
            get { return InterfaceTypeTotalStation.InternalMotionSensor; }
        }
    }
}
