/*
 * Green laser power modes off, low and high, coded 0 to 2 in ascending order.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum GreenHighPowerLaserModeProxy
    {
        GPLM_Off = 0,
        GPLM_Low = 1,
        GPLM_High = 2
    }
}
