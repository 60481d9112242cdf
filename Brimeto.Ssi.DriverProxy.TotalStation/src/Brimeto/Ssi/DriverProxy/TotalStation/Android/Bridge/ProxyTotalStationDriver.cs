/*
 * Abstract base for total-station drivers that passes construction to ProxyDriver and, when asked
 * for a sensor, returns a TotalStationSensor built on the driver's native proxy and tagged with
 * the driver's ID.
 */
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Android.Bridge;
using Brimeto.Ssi.Interfaces;
using ProxyVisionDriver = Brimeto.Ssi.DriverProxy.Vision.Android.Bridge.ProxyVisionDriver;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Android.Bridge
{
  using Brimeto.Ssi.DriverProxy.Common.Android.Bridge;
  using Brimeto.Ssi.DriverProxy.Common.Wrapper;
  using Brimeto.Ssi.Interfaces;

  using System.Collections.Generic;
  using Brimeto.Ssi.DriverProxy.Vision.Android.Bridge;
  using ProxyVisionDriver = Brimeto.Ssi.DriverProxy.Vision.Android.Bridge.ProxyVisionDriver;

  // ReSharper disable once InconsistentNaming
  public abstract class ProxyTotalStationDriver : ProxyDriver
  {
    /// <summary>
    /// Only subclasses can call this, and it forwards all three arguments unchanged to ProxyDriver
    /// without any setup of its own.
    /// </summary>
    protected ProxyTotalStationDriver(IApplicationLicense license, string libraryName, IEnumerable<string> dependencies) 
      : base(license, libraryName, dependencies)
    {
    }

    /// <inheritdoc/>
    protected override ISensor CreateSensorInternal()
    {
      // The sensor shares this driver's native proxy and receives the driver's ID at creation.
      return new TotalStationSensor(_driverProxy) 
      {
        BrimetoId = GetBrimetoId()
      };
    }
  }
}
