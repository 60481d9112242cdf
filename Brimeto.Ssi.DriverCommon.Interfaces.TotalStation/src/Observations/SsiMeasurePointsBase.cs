namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Brimeto.Ssi.Interfaces.TotalStation;
    using Brimeto.Ssi.Interfaces.TotalStation.Observations;

    /// <summary>
    /// Base implementation of a SsiMeasurePoints.
    /// </summary>
    public abstract class SsiMeasurePointsBase : ISsiMeasurePoints
    {
        /// <summary>
        /// Starts as Idle, and this initial value never raises MeasurementStateChanged; only later
        /// assignments through the setter notify subscribers.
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
                // Stored before notifying, so handlers reading MeasurementState see the value
                // being reported.
                this.measurementState = value;
                // Fires on every assignment, even when the state is unchanged; handlers run on the
                // setting thread.
                this.OnMeasurementStateChanged(this, new MeasurementStateChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Synchronized event invoker for MeasurementStateChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MeasurementStateChangedEventArgs"/> instance containing the event data.</param>
        private void OnMeasurementStateChanged(object sender, MeasurementStateChangedEventArgs e)
        {
            // The local copy keeps a concurrent unsubscribe from turning the delegate null between
            // check and call.
            EventHandler<MeasurementStateChangedEventArgs> temp = this.MeasurementStateChanged;

            if (temp == null)
            {
                return;
            }

            temp(sender, e);
        }

        /// <summary>
        /// List all the supported measurement parameter types.
        /// </summary>
        /// <returns>A list with all the supported measurement parameter types.</returns>
        public abstract IEnumerable<MeasurementParameterType> ListSupportedMeasurementParameterTypes();

        /// <summary>
        /// Factory method, create the measurement parameter instance corresponding to the given measurement parameter type.
        /// </summary>
        /// <param name="measurementParameterType">Type of the measurement parameter.</param>
        /// <returns>The measurement parameter instance.</returns>
        public abstract IMeasurementParameter CreateMeasurementParameter(MeasurementParameterType measurementParameterType);

        /// <summary>
        /// Measure points.
        /// </summary>
        /// <param name="parameters">The measurement parameters to be applied, while measuring points.</param>
        public abstract void Measure(IEnumerable<IMeasurementParameter> parameters);

        /// <summary>
        /// Begin the operation to Measure points.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns>IAsyncResult.</returns>
        public virtual IAsyncResult BeginMeasure(IEnumerable<IMeasurementParameter> parameters, AsyncCallback callback, object state)
        {
            // Measure returns nothing here; measured points are delivered through the Data event,
            // not through EndMeasure.
            Action<IEnumerable<IMeasurementParameter>> measure = this.Measure;

            // The parameters sequence is passed as given; it is not enumerated or copied before
            // the derived Measure runs.
            return AsyncHelper.BeginMethod<IEnumerable<IMeasurementParameter>>(measure, parameters, callback, state);
        }

        /// <summary>
        /// Begin the operation to Measure points.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="callback">The callback.</param>
        /// <returns>IAsyncResult.</returns>
        public virtual IAsyncResult BeginMeasure(IEnumerable<IMeasurementParameter> parameters, AsyncCallback callback)
        {
            // Passes null as the state object, so AsyncState on the returned result is null.
            return this.BeginMeasure(parameters, callback, null);
        }

        /// <summary>
        /// Ends the operation to Measure points.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public virtual void EndMeasure(IAsyncResult asyncResult)
        {
            // Only completes the operation and yields no points; points arrive through the Data
            // event instead.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Cancels the measurement.
        /// </summary>
        public abstract void CancelMeasure();

        /// <summary>
        /// Begin the operation to cancel measurement.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns>IAsyncResult of the asynchronous operation.</returns>
        public virtual IAsyncResult BeginCancelMeasure(AsyncCallback callback, object state)
        {
            // Routes the cancel through the same asynchronous helper as measuring, so it can be
            // issued while BeginMeasure is still in progress.
            Action action = this.CancelMeasure;

            return AsyncHelper.BeginMethod(action, callback, state);
        }

        /// <summary>
        /// Begin the operation to cancel measurement.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <returns>IAsyncResult of the asynchronous operation.</returns>
        public virtual IAsyncResult BeginCancelMeasure(AsyncCallback callback)
        {
            return this.BeginCancelMeasure(callback, null);
        }

        /// <summary>
        /// Ends the operation to cancel measurement.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public virtual void EndCancelMeasure(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Occurs when the points were measured.
        /// </summary>
        public virtual event EventHandler<MeasureDataEventArgs> Data;

        /// <summary>
        /// Event that is raised when the measuring state changed.
        /// </summary>
        public virtual event EventHandler<MeasurementStateChangedEventArgs> MeasurementStateChanged;

        /// <summary>
        /// Checks whether the specified measurement parameter type is supported or not.
        /// </summary>
        /// <param name="measurementParameterType">Type of the measurement parameter.</param>
        /// <returns><c>true</c> if specified measurement parameter type is supported, <c>false</c> otherwise.</returns>
        public virtual bool IsSupported(MeasurementParameterType measurementParameterType)
        {
            // Unlike single measurements, parameter support here does not depend on a measurement
            // type; an empty list makes every type unsupported.
            return this.ListSupportedMeasurementParameterTypes().Contains(measurementParameterType);
        }

        /// <summary>
        /// Gets the type of the interface.
        /// </summary>
        /// <value>Type of the interface.</value>
        public InterfaceType InterfaceType
        {
            get
            {
                // Constant for this base class, distinguishing point measuring from single
                // measurements.
                return InterfaceTypeTotalStation.MeasurePoints;
            }
        }
    }
}
