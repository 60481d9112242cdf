/*
 * Wraps a target proxy that has a size. That size is exposed as a property that reads and writes
 * through the proxy's sized-prism view on each access.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class PrismWithSizeTarget : AdvancedPrismTarget, IPrismWithSizeTarget
    {
        protected internal PrismWithSizeTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {

        }

        public double TargetSize
        {
            get
            {
                return ITargetProxy.getPrismWithSizeTarget(ProxyObject).getTargetSize();
            }

            set
            {
                // Nothing is stored here; the value passes to the proxy without any range check.
                ITargetProxy.getPrismWithSizeTarget(ProxyObject).setTargetSize(value);
            }
        }
    }
}
