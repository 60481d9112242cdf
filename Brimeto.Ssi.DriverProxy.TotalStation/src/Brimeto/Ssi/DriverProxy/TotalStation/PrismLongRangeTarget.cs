/*
 * Wraps a long-range prism target proxy; it adds no members and behaves exactly as the plain prism
 * target it extends.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class PrismLongRangeTarget : PrismTarget, IPrismLongRangeTarget
    {
        protected internal PrismLongRangeTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }
    }
}
