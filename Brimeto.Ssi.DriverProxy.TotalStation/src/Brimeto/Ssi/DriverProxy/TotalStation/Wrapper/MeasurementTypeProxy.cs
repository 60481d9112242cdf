/*
 * Measurement types: angles only is 0, angles with distance is 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum MeasurementTypeProxy
    {
        MT_Angles = 0,
        MT_AnglesAndDistance = 1
    }
}
