using System.Collections.Generic;
using Brimeto.Ssi.DriverProxy.Common.Android.Bridge;

namespace Brimeto.Ssi.DriverProxy.Vision.Android.Bridge
{
  /// <summary>
  /// The base of a driver over a native vision driver library, as ProxyTotalStationDriver is of a total station's:
  /// a concrete driver names the library and makes the sensor.
  /// </summary>
  public abstract class ProxyVisionDriver : ProxyDriver
  {
    protected ProxyVisionDriver(IApplicationLicense license, string libraryName, IEnumerable<string> dependencies)
      : base(license, libraryName, dependencies)
    {
    }
  }
}
