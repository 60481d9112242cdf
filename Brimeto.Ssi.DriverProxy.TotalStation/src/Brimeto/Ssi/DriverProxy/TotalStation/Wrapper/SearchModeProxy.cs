/*
 * Three search modes with explicit codes 0 to 2.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum SearchModeProxy
    {
        SM_TargetByTarget = 0,
        SM_CoarseAndFine = 1,
        SM_Download = 2
    }
}
