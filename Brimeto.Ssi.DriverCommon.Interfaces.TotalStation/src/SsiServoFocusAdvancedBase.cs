namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ssi;
    using Ssi.Interfaces.TotalStation;
    using Ssi.Interfaces.TotalStation.ServoFocusAdvanced;

    /// <summary>
    ///     A base class for the <see cref="ISsiServoFocusAdvanced" /> interface.
    /// </summary>
    public abstract class SsiServoFocusAdvancedBase : ISsiServoFocusAdvanced
    {
        private ServoFocusState servoFocusState;

        #region Implementation of ISsiServoFocusAdvanced

        public InterfaceType InterfaceType
        {
            get { return InterfaceTypeTotalStation.ServoFocusAdvanced; }
        }

        public event EventHandler<ServoFocusStateChangedEventArgs> ServoFocusStateChanged;

        public virtual ServoFocusState ServoFocusState
        {
            get { return servoFocusState; }
            protected set
            {
                // The field is stored before the event is raised, so handlers reading
                // ServoFocusState see the new value. The event fires on every set, even when the
                // value is unchanged.
                servoFocusState = value;
                OnServoFocusStateChanged(this, new ServoFocusStateChangedEventArgs(value));
            }
        }

        private void OnServoFocusStateChanged(object sender, ServoFocusStateChangedEventArgs e)
        {
            // Copying the delegate to a local first keeps a handler unsubscribing on another
            // thread between the null check and the call from causing a null dereference.
            var eh = this.ServoFocusStateChanged;
            if (eh != null)
                eh(sender, e);
        }

        /// <summary>
        /// Support is decided by the abstract list alone, so overriding ListSupportedParameterTypes
        /// is enough. The list is enumerated on every call.
        /// </summary>
        public virtual bool IsSupported(ServoFocusParameterType servoFocusParameterType) =>
            this.ListSupportedParameterTypes().Contains(servoFocusParameterType);

        public virtual IAsyncResult BeginSetParameter(IServoFocusAdvancedParameter parameter, AsyncCallback callback,
            object state)
        {
            // The synchronous SetParameter runs through AsyncHelper, so an ArgumentException it
            // throws is expected to reach the caller of EndSetParameter.
            return AsyncHelper.BeginMethod<IServoFocusAdvancedParameter>(this.SetParameter, parameter, callback, state);
        }

        /// <summary>
        /// Shorthand overload that passes a null state object.
        /// </summary>
        public virtual IAsyncResult BeginSetParameter(IServoFocusAdvancedParameter parameter, AsyncCallback callback) =>
            this.BeginSetParameter(parameter, callback, null);

        /// <summary>
        /// Must be given the IAsyncResult returned by BeginSetParameter.
        /// </summary>
        public virtual void EndSetParameter(IAsyncResult asyncResult) => AsyncHelper.EndMethod(asyncResult);

        /// <summary>
        /// The result of GetParameter is handed back by EndGetParameter, which must be called with
        /// this IAsyncResult.
        /// </summary>
        public virtual IAsyncResult BeginGetParameter(ServoFocusParameterType parameter, AsyncCallback callback,
            object state) =>
            AsyncHelper.BeginMethod<ServoFocusParameterType, IServoFocusAdvancedParameter>(this.GetParameter, parameter,
                callback, state);

        /// <summary>
        /// Shorthand overload that passes a null state object.
        /// </summary>
        public virtual IAsyncResult BeginGetParameter(ServoFocusParameterType parameter, AsyncCallback callback) =>
            this.BeginGetParameter(parameter, callback, null);

        public virtual IServoFocusAdvancedParameter EndGetParameter(IAsyncResult asyncResult) =>
            AsyncHelper.EndMethod<IServoFocusAdvancedParameter>(asyncResult);

        #endregion

        /// <summary>
        ///     When implemented, returns a list of the supported <see cref="ServoFocusParameterType" />s.
        /// </summary>
        /// <returns>A list of the supported <see cref="ServoFocusParameterType" />s.</returns>
        public abstract IEnumerable<ServoFocusParameterType> ListSupportedParameterTypes();

        /// <summary>
        ///     When implemented, returns an instance of <see cref="IServoFocusAdvancedParameter" /> for the given <see cref="ServoFocusParameterType" />.
        /// </summary>
        /// <param name="servoFocusParameterType">The type of servo focus parameter for which to return an instance.</param>
        /// <returns>An instance of <see cref="IServoFocusAdvancedParameter" />.</returns>
        public abstract IServoFocusAdvancedParameter CreateParameter(ServoFocusParameterType servoFocusParameterType);

        /// <summary>
        ///     When implemented, sets the given <see cref="IServoFocusAdvancedParameter" />.
        /// </summary>
        /// <param name="parameter">The parameter to set.</param>
        /// <exception cref="ArgumentException">The <paramref name="parameter" /> parameter is illegal.</exception>
        public abstract void SetParameter(IServoFocusAdvancedParameter parameter);

        /// <summary>
        ///     When implemented, gets the current value for the given <see cref="ServoFocusParameterType" />.
        /// </summary>
        /// <param name="parameter">The parameter to get.</param>
        /// <returns>An instance of <see cref="IServoFocusAdvancedParameter" />.</returns>
        public abstract IServoFocusAdvancedParameter GetParameter(ServoFocusParameterType parameter);
    }
}
