/*
 * Forwards reticle brightness reads and writes to a reticle proxy obtained from the interface
 * proxy, requiring a connected sensor at construction and on every call. Both calls take the same
 * lock, so a get and a set on one instance never run against the proxy at the same time.
 */
using System;

using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{ 

	internal class SensorReticle : SsiReticleBase
	{
        private readonly TotalStationSensor sensor;
        private readonly ISsiReticleProxy reticleProxy;
        /// <summary>
        /// Private lock object shared by the brightness getter and setter.
        /// </summary>
        private readonly object syncRoot = new object();


        public SensorReticle(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            this.sensor = proxySensor;
            if (this.sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            this.reticleProxy = ISsiReticleProxy.getSsiReticle(interfaceProxy);
        }

        #region TrimSsiReticle


        public override void SetReticleBrightness(int level)
        {
            lock (syncRoot)
            {
                // The valid range is 0 to 100 inclusive: 0 and 100 pass, while -1 and 101 throw.
                // These checks run before the connection check, so a bad level reports
                // ArgumentOutOfRangeException even when the sensor is disconnected.
                if (level < 0)
                {
                    throw new ArgumentOutOfRangeException("level", "Level must not be negative.");
                }
                if (level > 100)
                {
                    throw new ArgumentOutOfRangeException("level", "Level must not be greater than 100.");
                }

                if (sensor.ConnectionState != ConnectionState.Connected)
                {
                    throw new NotConnectedException();
                }
                this.reticleProxy.setReticleBrightness(level);
            }
        }

        public override int GetReticleBrightness()
        {
            lock (syncRoot)
            {
                if (sensor.ConnectionState != ConnectionState.Connected)
                {
                    throw new NotConnectedException();
                }
                return this.reticleProxy.getReticleBrightness();
            }
        }
        #endregion TrimSsiReticle
    }
}
