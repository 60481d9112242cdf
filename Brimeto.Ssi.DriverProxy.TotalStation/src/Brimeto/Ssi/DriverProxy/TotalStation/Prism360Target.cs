using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Target implementation for prism.
    /// </summary>
    class Prism360Target : PrismWithSizeTarget, IPrism360DegreeTarget
    {
        /// <summary>
        /// Converts supported target lock mode between C# and Java. 
        /// </summary>
        private class Prism360LockModeMap :
             MappingTable<Prism360LockModeMap, Prism360DegreeTargetLockMode, Prism360DegreeTargetLockModeProxy>
        {
            /// <summary>
            /// Fills the table in the Mapping Table base
            /// </summary>
            protected override void Fill()
            {
                // Only these two lock modes are mapped; a supported mode the proxy lists must
                // appear here to be converted.
                Add(Prism360DegreeTargetLockMode.Active, Prism360DegreeTargetLockModeProxy.PTLM_Active);
                Add(Prism360DegreeTargetLockMode.ShortRangeOptimization, Prism360DegreeTargetLockModeProxy.PTLM_ShortRangeOptimization);
            }
        }

        /// <summary>
        /// Constructor, only accessible by friends
        /// </summary>
        /// <param name="proxyObject">
        /// The target object proxy above the specific Java s2 API layer.
        /// </param>
        /// <param name="targetType">
        /// Type of the target object.
        /// </param>
        internal protected Prism360Target(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }

        #region API implementation
        public Prism360DegreeTargetLockMode TargetLockMode
        {
            get { return Prism360LockModeMap.Map.MapValueToKey(ITargetProxy.getPrism360DegreeTarget(ProxyObject).getTargetLockMode()); }

            // The mode is checked against the device's list before it is sent, so an unsupported
            // mode raises ArgumentException and is never passed to the proxy.
            set 
            {
                if (IsSupportedTargetLockMode(value))
                {
                    ITargetProxy.getPrism360DegreeTarget(ProxyObject).setTargetLockMode( 
                        Prism360LockModeMap.Map.MapKeyToValue(value));
                }
                else
                {
                    throw new ArgumentException("Value is not in list of supported target lock modes.", "value");
                }
            }
        }

        /// <summary>
        /// The list is queried from the device and converted lazily on each enumeration, so it
        /// reflects the current supported modes.
        /// </summary>
        public IEnumerable<Prism360DegreeTargetLockMode> ListSupportedTargetLockModes()
        {
            return ITargetProxy.getPrism360DegreeTarget(ProxyObject).listSupportedTargetLockModes().Select(
                supportedTargetLockMode => Prism360LockModeMap.Map.MapValueToKey(supportedTargetLockMode));
        }


        /// <summary>
        /// Each call asks the device for its list again; a mode counts as supported only if it is
        /// in that list.
        /// </summary>
        public bool IsSupportedTargetLockMode(Prism360DegreeTargetLockMode targetLockMode)
        {
            return ListSupportedTargetLockModes().Contains(targetLockMode);
        }
        #endregion
    }
}
