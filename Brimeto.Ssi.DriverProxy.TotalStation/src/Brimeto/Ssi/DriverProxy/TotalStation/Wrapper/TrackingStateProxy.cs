/*
 * Four tracking states, starting through not tracking, coded 0 to 3; the default is OTS_Starting.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TrackingStateProxy
    {
        OTS_Starting = 0,
        OTS_Tracking = 1,
        OTS_Stopping = 2,
        OTS_NotTracking = 3
    }
}
