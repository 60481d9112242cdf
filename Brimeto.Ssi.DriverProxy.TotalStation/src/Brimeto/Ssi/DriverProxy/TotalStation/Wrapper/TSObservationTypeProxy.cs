/*
 * Eight observation kinds with fixed codes 0 to 7; codes 0 to 5 alternate angle then distance for
 * plain, precision and accuracy, 6 is tilt and 7 is time.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TSObservationTypeProxy
    {
        OT_AngleObservation = 0,
        OT_DistanceObservation = 1,
        OT_AngleObservationPrecision = 2,
        OT_DistanceObservationPrecision = 3,
        OT_AngleObservationAccuracy = 4,
        OT_DistanceObservationAccuracy = 5,
        OT_TiltObservation = 6,
        OT_TimeObservation = 7
    }
}
