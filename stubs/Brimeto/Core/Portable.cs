// Stand-in for the Brimeto SDK core (its version, and the loader of drivers' native libraries), which can't
// be had: written from the callers in ObveDex.Mobile (SensorManagerCommon, SensorManagerTS, SensorManagerGNSS), with only
// the members they use.
namespace Brimeto.Ssi.Core.Portable
{
    /// <summary>The version of the SDK the drivers are loaded with.</summary>
    public static class DriverVersion
    {
        /// <summary>The version of this SDK assembly.</summary>
        public static string SdkVersion => typeof(DriverVersion).Assembly.GetName().Version.ToString();
    }
}

namespace Brimeto.Ssi.DriverCommon.Core.Android
{
    /// <summary>Where the drivers' native libraries are found: the application's native library folder.</summary>
    public sealed class NativeDependencyLoader
    {
        public static NativeDependencyLoader Instance { get; } = new NativeDependencyLoader();

        private NativeDependencyLoader()
        {
        }

        /// <summary>The folder the native libraries are loaded from.</summary>
        public string LibDir { get; set; }
    }
}
