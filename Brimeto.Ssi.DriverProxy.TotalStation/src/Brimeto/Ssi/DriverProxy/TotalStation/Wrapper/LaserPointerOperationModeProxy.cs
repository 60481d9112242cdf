/*
 * Four laser pointer modes coded 0 to 3; zero, the default value, is LPOM_Off.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum LaserPointerOperationModeProxy
    {
        LPOM_Off = 0,
        LPOM_LowLight = 1,
        LPOM_Standard = 2,
        LPOM_ExtendedRangeFlashing = 3
    }
}
