/*
 * Three turn-to feature kinds with explicit codes 0 to 2.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TurnToFeatureTypeProxy
    {
        TTFT_Speed = 0,
        TTFT_DualSpeed = 1,
        TTFT_ServoFocus = 2
    }
}
