/*
 * Turns the two synchronous laser plummet operations, setting and reading an integer brightness,
 * into Begin/End pairs by handing the abstract method to AsyncHelper. A subclass supplies only
 * SetBrightness and GetBrightness, and each End call takes the IAsyncResult from its Begin to
 * finish the call or, for GetBrightness, to return the int.
 */
using System;
using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// Base-class for the laser plummet interface.
    /// </summary>
    public abstract class SsiLaserPlummetBase : ISsiLaserPlummet
    {
        /// <inheritdoc />
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeTotalStation.LaserPlummet;

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetBrightness(int brightness, AsyncCallback callback, object? state)
        {
            // The brightness value is passed to AsyncHelper together with the method group, so it
            // reaches SetBrightness unchanged; no range check is made here.
            return AsyncHelper.BeginMethod(SetBrightness, brightness, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetBrightness(int brightness, AsyncCallback callback)
        {
            // The overload without state passes null, so every Begin call goes through the
            // three-argument overload, and overriding that one changes both.
            return BeginSetBrightness(brightness, callback, null);
        }

        /// <inheritdoc />
        public virtual void EndSetBrightness(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginGetBrightness(AsyncCallback callback, object? state)
        {
            return AsyncHelper.BeginMethod(GetBrightness, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginGetBrightness(AsyncCallback callback)
        {
            return BeginGetBrightness(callback, null);
        }

        /// <inheritdoc />
        public virtual int EndGetBrightness(IAsyncResult asyncResult)
        {
            // Reads the result as int, the type GetBrightness returns.
            return AsyncHelper.EndMethod<int>(asyncResult);
        }

        /// <inheritdoc />
        public abstract void SetBrightness(int brightness);

        /// <inheritdoc />
        public abstract int GetBrightness();
    }
}
