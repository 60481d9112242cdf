namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ssi;
    using Ssi.Interfaces.TotalStation;

    /// <summary>
    ///     A base class for the <see cref="ISsiFace" /> interface.
    /// </summary>
    public abstract class SsiFaceBase : ISsiFace
    {
        #region Implementation of ISsiFace

        public InterfaceType InterfaceType
        {
            get { return InterfaceTypeTotalStation.Face; }
        }

        /// <summary>
        /// Face switching is built only from the abstract ChangeFace, so derived classes implement
        /// just the synchronous operations.
        /// </summary>
        public virtual IAsyncResult BeginChangeFace(AsyncCallback callback, object state) =>
            AsyncHelper.BeginMethod(this.ChangeFace, callback, state);

        /// <summary>
        /// Shorthand overload that passes a null state object.
        /// </summary>
        public virtual IAsyncResult BeginChangeFace(AsyncCallback callback) => this.BeginChangeFace(callback, null);

        /// <summary>
        /// Completes BeginChangeFace; call it with that call's IAsyncResult.
        /// </summary>
        public virtual void EndChangeFace(IAsyncResult asyncResult) => AsyncHelper.EndMethod(asyncResult);

        /// <summary>
        /// Support comes only from ListSupportedInstrumentFaces, which is enumerated on each call.
        /// </summary>
        public virtual bool IsSupported(InstrumentFace face) => this.ListSupportedInstrumentFaces().Contains(face);

        /// <summary>
        /// GetFace's return value comes back through EndGetFace.
        /// </summary>
        public virtual IAsyncResult BeginGetFace(AsyncCallback callback, object state) =>
            AsyncHelper.BeginMethod<InstrumentFace>(this.GetFace, callback, state);

        /// <summary>
        /// Shorthand overload that passes a null state object.
        /// </summary>
        public virtual IAsyncResult BeginGetFace(AsyncCallback callback) => this.BeginGetFace(callback, null);

        public virtual InstrumentFace EndGetFace(IAsyncResult asyncResult) =>
            AsyncHelper.EndMethod<InstrumentFace>(asyncResult);

        #endregion

        /// <summary>
        ///     When implemented, returns a list of the supported <see cref="InstrumentFace" />.
        /// </summary>
        /// <returns>A list of the supported <see cref="InstrumentFace" />.</returns>
        public abstract IEnumerable<InstrumentFace> ListSupportedInstrumentFaces();

        /// <summary>
        ///     When implemented, returns the current
        ///     <see
        ///         cref="
        ///             InstrumentFace" />
        ///     setting.
        /// </summary>
        /// <returns>The current value for <see cref="InstrumentFace" />.</returns>
        public abstract InstrumentFace GetFace();

        /// <summary>
        ///     When implemented, flips the current face setting.
        /// </summary>
        public abstract void ChangeFace();
    }
}
