/*
 * Four laser states; zero, the default value, is GPLS_Ok.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum GreenHighPowerLaserStateProxy
    {
        GPLS_Ok = 0,
        GPLS_Overheat = 1,
        GPLS_OverheatShutdown = 2,
        GPLS_Service = 3
    }
}
