/*
 * Scans for a target ID through the scanning proxy, which the constructor takes once from the
 * interface proxy. Each scan first checks that the sensor is connected.
 */
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
  internal class TargetIdScanner : SsiTargetIdScanningBase
  {
    public TargetIdScanner( ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy )
    {
      _proxySensor = proxySensor;
      _ssiTargetIdScanningProxy = ISsiTargetIdScanningProxy.getTargetIdScanning( interfaceProxy );
    }

    public override int ScanTargetId()
    {
      // Refuses to scan unless the sensor reports Connected, and throws NotConnectedException
      // otherwise.
      if (_proxySensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
        throw new Brimeto.Ssi.NotConnectedException();
      return _ssiTargetIdScanningProxy.scanTargetId();
    }

    #region Private attributes

    // Reference to Proxy Sensor.
    readonly ProxySensor _proxySensor;

    readonly ISsiTargetIdScanningProxy _ssiTargetIdScanningProxy;

    #endregion
  }
}
