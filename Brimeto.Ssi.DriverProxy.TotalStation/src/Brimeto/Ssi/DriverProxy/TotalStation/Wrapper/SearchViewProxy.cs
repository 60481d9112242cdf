/*
 * Search views: wide is 0 and the default, small is 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum SearchViewProxy
    {
        SV_WideView = 0,
        SV_SmallView = 1
    }
}
