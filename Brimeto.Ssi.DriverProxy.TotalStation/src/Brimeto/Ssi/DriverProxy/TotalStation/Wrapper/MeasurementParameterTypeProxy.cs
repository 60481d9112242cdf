/*
 * Four measurement parameter kinds, each pinned to a code from 0 to 3.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum MeasurementParameterTypeProxy
    {
        MPT_DistancePrecision = 0,
        MPT_Mode = 1,
        MPT_EdmTimeout = 2,
        MPT_PointList = 3
    }
}
