/*
 * Seven service info kinds, each pinned to a code from 0 to 6; the laser entries take codes 4
 * through 6.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum ServiceInfoTypeProxy
    {
        SIT_NextServiceDate = 0,
        SIT_RuntimeInfo = 1,
        SIT_RuntimeLeftInfo = 2,
        SIT_ServiceRequiredInfo = 3,
        SIT_LaserNeedsService = 4,
        SIT_LaserLowPowerRuntime = 5,
        SIT_LaserHighPowerRuntime = 6
    }
}
