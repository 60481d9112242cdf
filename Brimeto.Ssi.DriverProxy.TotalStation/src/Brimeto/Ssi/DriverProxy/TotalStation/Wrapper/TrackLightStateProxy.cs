/*
 * Track light states: On is 0 and the default, Off is 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TrackLightStateProxy
    {
        TLS_On = 0,
        TLS_Off = 1
    }
}
