/*
 * Lists three check-ID modes as fixed integer codes 0 to 2.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum Brimeto360CheckIdModeProxy
    {
        TCID_Search = 0,
        TCID_SearchAndMeasure = 1,
        TCID_Always = 2
    }
}
