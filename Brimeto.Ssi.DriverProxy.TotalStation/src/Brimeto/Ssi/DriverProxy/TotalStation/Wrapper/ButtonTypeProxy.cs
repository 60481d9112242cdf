/*
 * Five button kinds with explicit codes 0 to 4; the default value is BT_Twist.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum ButtonTypeProxy
    {
        BT_Twist = 0,
        BT_Up = 1,
        BT_Down = 2,
        BT_Enter = 3,
        BT_Side = 4
    }
}
