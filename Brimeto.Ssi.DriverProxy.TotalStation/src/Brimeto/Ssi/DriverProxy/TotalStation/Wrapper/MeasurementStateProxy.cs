/*
 * Three measurement states; the default value 0 means MS_Measuring, not MS_NotMeasuring.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum MeasurementStateProxy
    {
        MS_Measuring = 0,
        MS_NotMeasuring = 1,
        MS_Cancelling = 2
    }
}
