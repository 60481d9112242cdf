/*
 * Two knob speed modes; KSM_Normal is 0 and so the default.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum KnobSpeedModeProxy
    {
        KSM_Normal = 0,
        KSM_ConstantSpeed = 1
    }
}
