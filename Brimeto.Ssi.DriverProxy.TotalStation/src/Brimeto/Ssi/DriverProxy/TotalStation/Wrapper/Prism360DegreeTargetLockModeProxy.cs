/*
 * Two lock modes for 360-degree prisms, coded 0 and 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum Prism360DegreeTargetLockModeProxy
    {
        PTLM_Active = 0,
        PTLM_ShortRangeOptimization = 1
    }
}
