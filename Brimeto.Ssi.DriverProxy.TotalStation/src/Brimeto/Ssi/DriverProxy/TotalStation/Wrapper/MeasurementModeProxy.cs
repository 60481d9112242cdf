/*
 * Measurement modes: fine is 0 and the default, coarse is 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum MeasurementModeProxy
    {
        MM_Fine = 0,
        MM_Coarse = 1
    }
}
