/*
 * Wraps a target proxy whose prism carries a numeric id. It reads and writes that id, and lists
 * the ids the sensor supports, through the proxy's prism-id view on every access.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class PrismIdTarget : AdvancedPrismTarget, IPrismIdTarget
    {
        protected internal PrismIdTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
            
        }

        /// <summary>
        /// Get or Set the target id.
        /// </summary>
        public int TargetId
        {
            get
            {
                // No id is cached in this wrapper, so each read asks the proxy again.
                return ITargetProxy.getPrismIdTarget(ProxyObject).getTargetId();
            }

            set
            {
                // The value goes straight to the proxy with no check on this side.
                ITargetProxy.getPrismIdTarget(ProxyObject).setTargetId(value);
            }
        }

        /// <summary>
        /// List all supported target ids of the connected sensor.
        /// </summary>
        public IEnumerable<int> ListSupportedTargetIds()
        {
            // ToList copies the proxy's ids into a new list, so the returned list is independent
            // of the proxy's collection.
            return ITargetProxy.getPrismIdTarget(ProxyObject).listSupportedTargetIds().ToList();
        }
    }
}
