/*
 * Seven status light states coded 0 to 6; zero, the default value, is Off.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum StatusLightStateProxy
    {
        Off = 0,
        On = 1,
        Slow = 2,
        Fast = 3,
        FastIfLocked = 4,
        OnIfLocked = 5,
        OnIfUnLocked = 6
    }
}
