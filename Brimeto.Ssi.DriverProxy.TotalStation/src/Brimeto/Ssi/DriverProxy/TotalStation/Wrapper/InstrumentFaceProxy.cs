/*
 * Two instrument faces; IF_Face1 is 0 and so also the default value.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum InstrumentFaceProxy
    {
        IF_Face1 = 0,
        IF_Face2 = 1
    }
}
