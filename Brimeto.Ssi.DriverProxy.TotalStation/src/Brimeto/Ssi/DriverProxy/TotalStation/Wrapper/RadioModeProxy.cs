/*
 * Radio modes: single is 0 and the default, base is 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum RadioModeProxy
    {
        RM_Single = 0,
        RM_Base = 1
    }
}
