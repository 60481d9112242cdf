/*
 * Search states; the default value 0 means SS_Searching, not SS_NotSearching.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum SearchStateProxy
    {
        SS_Searching = 0,
        SS_NotSearching = 1
    }
}
