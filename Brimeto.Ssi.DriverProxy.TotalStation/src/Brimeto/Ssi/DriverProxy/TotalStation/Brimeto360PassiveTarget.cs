/*
 * Wraps a passive 360 target proxy, adding no members to the advanced prism behaviour it inherits.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class Brimeto360PassiveTarget : AdvancedPrismTarget, IBrimeto360PassiveTarget
    {
        protected internal Brimeto360PassiveTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }
    }
}
