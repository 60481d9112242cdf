// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Android.Bridge), which can't be had: written from
// its callers in Brimeto.Ssi.DriverProxy.TotalStation, with only the members they use.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Common.Android.Bridge
{
    /// <summary>
    /// A driver over a native driver library: it loads the libraries the driver library needs, then the driver
    /// itself through the common native library. Without those libraries on the machine, making it fails with
    /// <see cref="System.DllNotFoundException"/>.
    /// </summary>
    public abstract class ProxyDriver : DriverBase
    {
        protected readonly IDriverProxy _driverProxy;

        protected ProxyDriver(IApplicationLicense license, string libraryName, IEnumerable<string> dependencies)
            : base(license)
        {
            foreach (string dependency in dependencies)
                NativeLibrary.Load(dependency);
            _driverProxy = IDriverProxy.loadDriver(libraryName);
        }

        /// <summary>The identifier of the maker account the native driver runs under.</summary>
        protected string GetBrimetoId()
        {
            return _driverProxy.getBrimetoId();
        }
    }
}
