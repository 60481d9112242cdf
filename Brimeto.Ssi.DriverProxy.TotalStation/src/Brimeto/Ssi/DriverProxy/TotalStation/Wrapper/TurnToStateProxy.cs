/*
 * Turn-to states; the default value 0 means TTS_Turning, not TTS_NotTurning.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TurnToStateProxy
    {
        TTS_Turning = 0,
        TTS_NotTurning = 1
    }
}
