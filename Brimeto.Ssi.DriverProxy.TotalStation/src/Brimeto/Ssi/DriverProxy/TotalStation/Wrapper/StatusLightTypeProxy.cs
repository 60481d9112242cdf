/*
 * Four status LED colours: red is 0, green 1, blue 2, white 3.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum StatusLightTypeProxy
    {
        RedLED = 0,
        GreenLED = 1,
        BlueLED = 2,
        WhiteLED = 3
    }
}
