/*
 * Forwards laser plummet brightness reads and writes to a proxy obtained from the interface proxy
 * at construction. Each call throws NotConnectedException unless the shared ProxySensor reports
 * ccRunning at that moment.
 */
using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class TotalStationLaserPlummet : SsiLaserPlummetBase
    {
        private readonly ProxySensor proxySensor;
        private readonly ISsiLaserPlummetProxy laserPlummetProxy;

        public TotalStationLaserPlummet(ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            this.proxySensor = proxySensor;
            this.laserPlummetProxy = ISsiLaserPlummetProxy.getSsiLaserPlummet(interfaceProxy);
        }
        
        public override int GetBrightness()
        {
            // The connection state is checked on every call rather than once in the constructor,
            // so a sensor that disconnects after construction makes both methods throw instead of
            // reaching the proxy.
            if (!((this.proxySensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning))
            {
                throw new NotConnectedException();
            }
            return this.laserPlummetProxy.getBrightness();
        }

        public override void SetBrightness(int brightness)
        {
            if (!((this.proxySensor).ConnectionState == Brimeto.Ssi.Connection.ConnectionState.ccRunning))
            {
                throw new NotConnectedException();
            }
            this.laserPlummetProxy.setBrightness(brightness);
        }
        
    }
}
