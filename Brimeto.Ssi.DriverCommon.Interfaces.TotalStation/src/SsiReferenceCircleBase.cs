/*
 * Wraps the one reference circle operation, setting a horizontal angle given as a double, in a
 * Begin/End pair: BeginSetHorizontalAngle hands SetHorizontalAngle and the angle to AsyncHelper,
 * and EndSetHorizontalAngle completes the call given the IAsyncResult it returned.
 */
using Brimeto.Ssi.Interfaces.TotalStation;
using System;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// Base-class for the reference circle interface.
    /// </summary>
    public abstract class SsiReferenceCircleBase : ISsiReferenceCircle
    {
        /// <inheritdoc />
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeTotalStation.ReferenceCircle;

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetHorizontalAngle(double horizontalAngle, AsyncCallback callback, object? state)
        {
            return AsyncHelper.BeginMethod(SetHorizontalAngle, horizontalAngle, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetHorizontalAngle(double horizontalAngle, AsyncCallback callback)
        {
            // Passing null as state routes this overload through the virtual three-argument one.
            return BeginSetHorizontalAngle(horizontalAngle, callback, null);
        }

        /// <inheritdoc />
        public virtual void EndSetHorizontalAngle(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc />
        public abstract void SetHorizontalAngle(double horizontalAngle);
    }
}
