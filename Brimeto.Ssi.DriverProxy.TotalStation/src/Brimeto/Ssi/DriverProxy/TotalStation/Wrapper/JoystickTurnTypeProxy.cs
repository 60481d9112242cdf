/*
 * Two joystick turn types: variable direction is 0, preset direction is 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum JoystickTurnTypeProxy
    {
        JTT_VariableDirection = 0,
        JTT_PresetDirection = 1
    }
}
