// Stand-in for the Brimeto SDK core (what hands out feature interfaces), which can't be had: written from
// the callers in ObveDex.Mobile (TsSearchOperation, ConstApiTS), with only the members they use.
namespace Brimeto.Ssi
{
    /// <summary>Hands out the feature interfaces of an instrument; every sensor is one.</summary>
    public interface ISsiInterfaceProvider
    {
        /// <summary>The feature interface <typeparamref name="T"/>, or null when the instrument has none.</summary>
        T GetInterface<T>() where T : class;
    }
}

namespace Brimeto.Ssi.Interfaces.WifiConfiguration
{
    /// <summary>The Wi-Fi settings of an instrument that has Wi-Fi.</summary>
    public interface ISsiWifiConfiguration : ISsiInterface
    {
    }
}
