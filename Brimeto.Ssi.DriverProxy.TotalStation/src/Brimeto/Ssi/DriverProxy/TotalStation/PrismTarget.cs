/*
 * Wraps a prism target proxy, adding no members to the type and proxy holding that it inherits
 * from its base.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class PrismTarget : TargetBase, IPrismTarget
    {
        protected internal PrismTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {

        }
    }
}
