/*
 * Exposes the instrument's pressure reading through SsiPressureBase by delegating to a pressure
 * proxy obtained from the interface proxy. The sensor must be connected both when the object is
 * built and on every read; otherwise NotConnectedException is thrown.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class SensorPressure : SsiPressureBase
    {
        private readonly TotalStationSensor sensor;
        private readonly ISsiPressureProxy pressureProxy;

        public SensorPressure(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            this.sensor = proxySensor;

            if (this.sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }

            this.pressureProxy = ISsiPressureProxy.getSsiPressure(interfaceProxy);
        }

        #region TrimSsiPressure

        public override double GetPressure()
        {
            if (this.sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }

            // The connection is checked again here because it can drop after construction.
            return this.pressureProxy.getPressure();
        }
        #endregion TrimSsiPressure
    }
}
