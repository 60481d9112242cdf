/*
 * Three tracking modes: normal is 0, ten hertz 1, twenty hertz 2.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TrackingModeProxy
    {
        TM_Normal = 0,
        TM_TenHz = 1,
        TM_TwentyHz = 2
    }
}
