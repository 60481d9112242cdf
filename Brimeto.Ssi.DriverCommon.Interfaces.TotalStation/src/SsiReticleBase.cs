/*
 * Gives the reticle brightness level a set and a get operation, each offered synchronously by an
 * abstract method the subclass implements and asynchronously by a Begin/End pair built on
 * AsyncHelper. The Begin method passes the method group, plus the level for a set, to AsyncHelper,
 * and the End method takes the returned IAsyncResult; EndGetReticleBrightness yields the int
 * level.
 */
using Brimeto.Ssi.Interfaces.TotalStation;
using System;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// Base-class for the reticle interface.
    /// </summary>
    public abstract class SsiReticleBase : ISsiReticle
    {
        /// <inheritdoc />
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeTotalStation.Reticle;

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetReticleBrightness(int level, AsyncCallback callback, object? state)
        {
            // The level is forwarded as given; any check of its range is left to
            // SetReticleBrightness.
            return AsyncHelper.BeginMethod(SetReticleBrightness, level, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginSetReticleBrightness(int level, AsyncCallback callback)
        {
            return BeginSetReticleBrightness(level, callback, null);
        }

        /// <inheritdoc />
        public virtual void EndSetReticleBrightness(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginGetReticleBrightness(AsyncCallback callback, object? state)
        {
            return AsyncHelper.BeginMethod(GetReticleBrightness, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginGetReticleBrightness(AsyncCallback callback)
        {
            // A null state is passed so the three-argument overload handles every Begin call.
            return BeginGetReticleBrightness(callback, null);
        }

        /// <inheritdoc />
        public virtual int EndGetReticleBrightness(IAsyncResult asyncResult)
        {
            return AsyncHelper.EndMethod<int>(asyncResult);
        }

        /// <inheritdoc />
        public abstract void SetReticleBrightness(int level);

        /// <inheritdoc />
        public abstract int GetReticleBrightness();
    }
}
