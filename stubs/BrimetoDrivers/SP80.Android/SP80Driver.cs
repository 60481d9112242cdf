// Stand-in for the SP80 driver assembly of the Brimeto SDK, which can't be had: see README.
namespace Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android
{
    /// <summary>
    /// Only names this assembly, as ObveDex.Mobile does through typeof(SP80Driver).Assembly. It is no driver (no DriverBase, no
    /// SensorDriverAttribute), so a driver manager finds none here.
    /// </summary>
    public static class SP80Driver
    {
    }
}
