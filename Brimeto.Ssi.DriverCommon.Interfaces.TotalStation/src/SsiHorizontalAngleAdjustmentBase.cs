/*
 * Wraps a driver's synchronous get and set of a horizontal angle offset in the Begin/End
 * asynchronous pattern of ISsiHorizontalAngleAdjustment. Each Begin method passes the abstract
 * method, its argument, the callback and the state to AsyncHelper. The matching End method hands
 * the IAsyncResult back to AsyncHelper to complete the call. A subclass supplies only
 * SetHorizontalAngleOffset and GetHorizontalAngleOffset.
 */
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    using System;
    using Ssi;
    using Ssi.Interfaces.TotalStation;

    public abstract class SsiHorizontalAngleAdjustmentBase : ISsiHorizontalAngleAdjustment
    {
        #region Implementation of ISsiHorizontalAngleAdjustment

        public InterfaceType InterfaceType
        {
            get { return InterfaceTypeTotalStation.HorizontalAngleAdjustment; }
        }

        public virtual IAsyncResult BeginSetHorizontalAngleOffset(double horizontalAngleOffset, AsyncCallback callback,
            object state) =>
            AsyncHelper.BeginMethod<double>(this.SetHorizontalAngleOffset, horizontalAngleOffset, callback, state);

        /// <summary>
        /// Starts the same operation as the three-argument overload, with a null state object.
        /// </summary>
        public virtual IAsyncResult BeginSetHorizontalAngleOffset(double horizontalAngleOffset, AsyncCallback callback) =>
            this.BeginSetHorizontalAngleOffset(horizontalAngleOffset, callback, null);

        /// <summary>
        /// Completes a call started by BeginSetHorizontalAngleOffset and takes the IAsyncResult
        /// that call returned.
        /// </summary>
        public virtual void EndSetHorizontalAngleOffset(IAsyncResult asyncResult) => AsyncHelper.EndMethod(asyncResult);

        public virtual IAsyncResult BeginGetHorizontalAngleOffset(AsyncCallback callback, object state) =>
            AsyncHelper.BeginMethod<double>(this.GetHorizontalAngleOffset, callback, state);

        public virtual IAsyncResult BeginGetHorizontalAngleOffset(AsyncCallback callback) =>
            this.BeginGetHorizontalAngleOffset(callback, null);

        /// <summary>
        /// Returns the double that GetHorizontalAngleOffset produced for the IAsyncResult from
        /// BeginGetHorizontalAngleOffset.
        /// </summary>
        public virtual double EndGetHorizontalAngleOffset(IAsyncResult asyncResult) =>
            AsyncHelper.EndMethod<double>(asyncResult);

        #endregion

        /// <summary>
        /// When implemented, set the <see cref="double">HorizontalAngleOffset</see> in [GON].
        /// </summary>
        public abstract void SetHorizontalAngleOffset(double horizontalAngleOffset);

        /// <summary>
        /// When implemented, gets the <see cref="double">HorizontalAngleOffset</see> in [GON].
        /// </summary>
        /// <returns>Horizontal angle offset</returns>
        public abstract double GetHorizontalAngleOffset();
    }
}
