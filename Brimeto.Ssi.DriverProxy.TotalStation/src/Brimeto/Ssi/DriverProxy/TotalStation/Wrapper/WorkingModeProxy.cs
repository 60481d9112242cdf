/*
 * Working modes: manual is 0, searchlock 1, autolock 2; manual is the default.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum WorkingModeProxy
    {
        WM_Manual = 0,
        WM_Searchlock = 1,
        WM_Autolock = 2
    }
}
