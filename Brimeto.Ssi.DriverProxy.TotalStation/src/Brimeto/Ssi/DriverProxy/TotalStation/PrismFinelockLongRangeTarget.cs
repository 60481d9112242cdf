using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Finelock long range prism target; all of its behaviour comes from PrismTarget, and it adds
    /// only the IPrismFinelockLongRangeTarget interface.
    /// </summary>
    class PrismFinelockLongRangeTarget : PrismTarget, IPrismFinelockLongRangeTarget
    {
        /// <summary>
        /// Constructor, only accessible by friends
        /// </summary>
        /// <param name="proxyObject">
        /// The target object proxy above the specific Java s2 API layer.
        /// </param>
        /// <param name="targetType">
        /// Type of the target object.
        /// </param>
        internal protected PrismFinelockLongRangeTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }
    }
}
