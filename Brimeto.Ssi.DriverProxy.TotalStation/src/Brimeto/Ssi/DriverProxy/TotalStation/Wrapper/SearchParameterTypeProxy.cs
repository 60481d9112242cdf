/*
 * Six search parameter kinds with fixed codes 0 to 5; the default value is SPT_RelativeAngles.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum SearchParameterTypeProxy
    {
        SPT_RelativeAngles = 0,
        SPT_HorizontalAngle = 1,
        SPT_AbsoluteAngles = 2,
        SPT_SearchMode = 3,
        SPT_SearchView = 4,
        SPT_TargetMode = 5
    }
}
