/*
 * Tilt states coded 0 to 4; zero, the default value, is TS_Ok.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TiltStateProxy
    {
        TS_Ok = 0,
        TS_OutOfRange = 1,
        TS_Unknown = 2,
        TS_NeedsCalibration = 3,
        TS_NeedsCheck = 4
    }
}
