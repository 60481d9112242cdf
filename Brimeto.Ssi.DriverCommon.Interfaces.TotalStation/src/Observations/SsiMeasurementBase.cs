namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Brimeto.Ssi.Interfaces.TotalStation;
    using Brimeto.Ssi.Interfaces.TotalStation.Observations;

    /// <summary>
    /// Base implementation of a SsiMeasurement.
    /// </summary>
    public abstract class SsiMeasurementBase : ISsiMeasurement
    {
        /// <summary>
        /// Starts as Idle, and this initial value never raises MeasurementStateChanged; subscribers
        /// only hear about later assignments through the setter.
        /// </summary>
        private MeasurementState measurementState = MeasurementState.Idle;

        /// <summary>
        /// Gets or sets the state of the measurement.
        /// </summary>
        /// <value>The state of the measurement.</value>
        public MeasurementState MeasurementState
        {
            get
            {
                return this.measurementState;
            }

            protected set
            {
                // The field is written before the event is raised, so a handler that reads
                // MeasurementState sees the new value.
                this.measurementState = value;
                // Raised on every assignment, including one that repeats the current state;
                // handlers run synchronously on the thread that set the state.
                this.OnMeasurementStateChanged(this, new MeasurementStateChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Synchronized event invoker for MeasurementStateChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Brimeto.Ssi.Interfaces.TotalStation.Observations.MeasurementStateChangedEventArgs"/> instance containing the event data.</param>
        private void OnMeasurementStateChanged(object sender, MeasurementStateChangedEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            EventHandler<MeasurementStateChangedEventArgs> temp = this.MeasurementStateChanged;

            if (temp == null)
            {
                return;
            }

            // An exception thrown by a handler propagates back into the MeasurementState setter
            // and out of whatever derived code changed the state.
            temp(sender, e);
        }

        /// <summary>
        /// List all the supported measurement types.
        /// </summary>
        /// <returns>IEnumerable&lt;MeasurementType&gt;.</returns>
        public abstract IEnumerable<MeasurementType> ListSupportedMeasurementTypes();

        /// <summary>
        /// List all the supported measurement parameter types for the given measurement type.
        /// </summary>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <returns>IEnumerable&lt;MeasurementParameterType&gt;.</returns>
        public abstract IEnumerable<MeasurementParameterType> ListSupportedMeasurementParameterTypes(MeasurementType measurementType);

        /// <summary>
        /// Factory method, create the measurement parameter instance corresponding to the given measurement parameter type.
        /// </summary>
        /// <param name="measurementParameterType">Type of the measurement parameter.</param>
        /// <returns>IMeasurementParameter.</returns>
        public abstract IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType measurementParameterType);

        /// <summary>
        /// Determines an observation container, based on the specified measurement settings.
        /// </summary>
        /// <param name="measurementSettings">The measurement settings.</param>
        /// <returns>IObservationContainer.</returns>
        public abstract IObservationContainer Measure(MeasurementSettings measurementSettings);

        /// <summary>
        /// Begin the operation to determine an observation container, based on the specified measurement settings.
        /// </summary>
        /// <param name="measurementSettings">The measurement settings.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns>An IAsyncResult for the asynchronous operation.</returns>
        public virtual IAsyncResult BeginMeasure(MeasurementSettings measurementSettings, AsyncCallback callback, object state)
        {
            // Binding to the virtual Measure means the asynchronous path runs the derived
            // implementation; a null MeasurementSettings is passed through unchecked.
            Func<MeasurementSettings, IObservationContainer> measure = this.Measure;

            // The returned IAsyncResult must be handed to EndMeasure to obtain the observation
            // container.
            return AsyncHelper.BeginMethod<MeasurementSettings, IObservationContainer>(measure, measurementSettings, callback, state);
        }

        /// <summary>
        /// Begin the operation to determine an observation container, based on the specified measurement settings.
        /// </summary>
        /// <param name="measurementSettings">The measurement settings.</param>
        /// <param name="callback">The callback.</param>
        /// <returns>An IAsyncResult for the asynchronous operation.</returns>
        public virtual IAsyncResult BeginMeasure(MeasurementSettings measurementSettings, AsyncCallback callback)
        {
            // Passes null as the state object, so AsyncState on the returned result is null.
            return this.BeginMeasure(measurementSettings, callback, null);
        }

        /// <summary>
        /// Ends the operation to Measure an observation container, based on the specified measurement settings.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>IObservationContainer.</returns>
        public virtual IObservationContainer EndMeasure(IAsyncResult asyncResult)
        {
            // The asyncResult is expected to come from BeginMeasure on this class, since
            // AsyncHelper.EndMethod is what pairs it with the IObservationContainer result.
            return AsyncHelper.EndMethod<IObservationContainer>(asyncResult);
        }

        /// <summary>
        /// Cancels the measurement.
        /// </summary>
        public abstract void CancelMeasure();

        /// <summary>
        /// Begin the operation to cancels the measurement.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns>IAsyncResult of the asynchronous operation.</returns>
        public virtual IAsyncResult BeginCancelMeasure(AsyncCallback callback, object state)
        {
            // Binding to the virtual CancelMeasure lets the cancel run through the same
            // asynchronous helper as Measure, so a cancel can be issued while a measurement
            // started with BeginMeasure is still running.
            Action action = this.CancelMeasure;

            return AsyncHelper.BeginMethod(action, callback, state);
        }

        /// <summary>
        /// Begin the operation to cancels the measurement.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <returns>IAsyncResult of the asynchronous operation.</returns>
        public virtual IAsyncResult BeginCancelMeasure(AsyncCallback callback)
        {
            return this.BeginCancelMeasure(callback, null);
        }

        /// <summary>
        /// Ends the operation to cancels the measurement.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public virtual void EndCancelMeasure(IAsyncResult asyncResult)
        {
            // Completes the cancel started by BeginCancelMeasure; there is no return value to
            // collect.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Event that is raised when the measuring state changed.
        /// </summary>
        public virtual event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged;

        /// <summary>
        /// Checks whether the specified measurement type is supported or not.
        /// </summary>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <returns><c>true</c> if specified measurement type is supported, <c>false</c> otherwise.</returns>
        public virtual bool IsSupported(MeasurementType measurementType)
        {
            // The supported list is requested fresh on every call and searched linearly; an empty
            // list makes every type unsupported.
            return this.ListSupportedMeasurementTypes().Contains(measurementType);
        }

        /// <summary>
        /// Checks whether the specified measurement type and measurement parameter type is supported or not.
        /// </summary>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="measurementParameterType">Type of the measurement parameter.</param>
        /// <returns><c>true</c> if specified measurement type and parameter type is supported, <c>false</c> otherwise.</returns>
        public virtual bool IsSupported(MeasurementType measurementType, MeasurementParameterType measurementParameterType)
        {
            // Support is checked per measurement type, so a parameter type may be supported for
            // one measurement type and not another.
            return this.ListSupportedMeasurementParameterTypes(measurementType).Contains(measurementParameterType);
        }

        /// <summary>
        /// Gets the type of the interface.
        /// </summary>
        /// <value>Type of the interface.</value>
        public InterfaceType InterfaceType
        {
            get
            {
                // Constant for this base class, so callers can tell single measurements apart from
                // point measuring without a type check.
                return InterfaceTypeTotalStation.Measurement;
            }
        }
    }
}
