/*
 * Four turning states, starting through not turning, coded 0 to 3; the default is TS_Starting.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TurningStateProxy
    {
        TS_Starting = 0,
        TS_Turning = 1,
        TS_Stopping = 2,
        TS_NotTurning = 3
    }
}
