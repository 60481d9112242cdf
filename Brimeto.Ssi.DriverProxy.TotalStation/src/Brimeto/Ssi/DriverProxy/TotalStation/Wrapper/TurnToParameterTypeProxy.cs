/*
 * Turn-to parameter kinds: TTPT_Angle is 0, horizontal angle 1, vertical angle 2.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TurnToParameterTypeProxy
    {
        TTPT_Angle = 0,
        TTPT_HorizontalAngle = 1,
        TTPT_VerticalAngle = 2
    }
}
