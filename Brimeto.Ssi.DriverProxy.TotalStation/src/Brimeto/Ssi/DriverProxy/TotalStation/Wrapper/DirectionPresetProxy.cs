/*
 * Eight direction presets named clockwise from DP_Up, numbered 0 through 7 in that order.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum DirectionPresetProxy
    {
        DP_Up = 0,
        DP_UpRight = 1,
        DP_Right = 2,
        DP_DownRight = 3,
        DP_Down = 4,
        DP_DownLeft = 5,
        DP_Left = 6,
        DP_UpLeft = 7
    }
}
