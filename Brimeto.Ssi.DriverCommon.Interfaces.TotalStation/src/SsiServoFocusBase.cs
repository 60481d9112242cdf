/*
 * Offers setting the focus distance, a slope distance as a double, both as the abstract
 * SetFocusDistance and as a Begin/End pair that hands that method to AsyncHelper.
 */
using Brimeto.Ssi.Interfaces.TotalStation;
using System;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// Base-class for the servo focus interface.
    /// </summary>
    public abstract class SsiServoFocusBase : ISsiServoFocus
    {
        /// <inheritdoc />
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeTotalStation.ServoFocus;

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetFocusDistance(double slopeDistance, AsyncCallback? asyncCallback,
            object? state)
        {
            // The ! only silences the nullable warning, as the callback parameter here is
            // nullable; a null callback is still passed on as null.
            return AsyncHelper.BeginMethod(SetFocusDistance, slopeDistance, asyncCallback!, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetFocusDistance(double slopeDistance, AsyncCallback callback)
        {
            return BeginSetFocusDistance(slopeDistance, callback, null);
        }

        /// <inheritdoc />
        public virtual void EndSetFocusDistance(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc />
        public abstract void SetFocusDistance(double slopeDistance);
    }
}
