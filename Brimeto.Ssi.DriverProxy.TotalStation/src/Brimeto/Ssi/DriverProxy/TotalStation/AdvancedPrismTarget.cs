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
    class AdvancedPrismTarget : TargetBase, IPrismAdvancedTarget
    {
        /// <summary>
        /// Converts the working modes between the c# and java layers
        /// </summary>
        private class WorkingModeMap : MappingTable<WorkingModeMap, WorkingMode, WorkingModeProxy>
        {


            /// <summary>
            /// Fills the table in the Mapping Table base
            /// </summary>
            protected override void Fill()
            {
                // Three working modes map one to one with proxy values; the getters and the
                // supported-mode list can convert only values found in this table.
                Add(WorkingMode.Manual, WorkingModeProxy.WM_Manual);
                Add(WorkingMode.Searchlock, WorkingModeProxy.WM_Searchlock);
                Add(WorkingMode.Autolock, WorkingModeProxy.WM_Autolock);
            }
        }

        /// <summary>
        /// Converts the target states between the c# and java layers
        /// </summary>
        private class TargetStateMap : MappingTable<TargetStateMap, TargetState, TargetStateProxy>
        {
            /// <summary>
            /// Fills the table in the Mapping Table base
            /// </summary>
            protected override void Fill()
            {
                // Only Locked and Unlocked are mapped, so State can convert only these two proxy
                // states.
                Add(TargetState.Locked, TargetStateProxy.TS_Locked);
                Add(TargetState.Unlocked, TargetStateProxy.TS_Unlocked);
            }
        }

        /// <summary>
        /// Gets list of supported working modes from target.
        /// </summary>
        private static IEnumerable<WorkingMode> GetWorkingModes(ITargetProxy proxyObject)
        {
            // Static form of the supported working mode query that takes the proxy as a parameter
            // instead of using the instance.
            return ITargetProxy.getPrismAdvancedTarget(proxyObject).listSupportedWorkingModes().Select(supportedWorkingMode => WorkingModeMap.Map.MapValueToKey(supportedWorkingMode));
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
        internal protected AdvancedPrismTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }

        #region API implementation
        /// <summary>
        /// Working mode of the prism target; the getter reads it from the device each time it is
        /// called.
        /// </summary>
        public WorkingMode WorkingMode
        {
            get { return WorkingModeMap.Map.MapValueToKey(ITargetProxy.getPrismAdvancedTarget(ProxyObject).getWorkingMode()); }

            set 
            {
                // Guard against sending a mode the device has not listed as supported; such values
                // end in ArgumentException with no call to the device.
                if (IsSupported(value))
                {
                    ITargetProxy.getPrismAdvancedTarget(ProxyObject).setWorkingMode(WorkingModeMap.Map.MapKeyToValue(value));
                }
                else
                {
                    throw new ArgumentException("Value is not in list of supported working modes.", "value");
                }
            }
        }

        /// <summary>
        /// Read only; the device's lock state converted through TargetStateMap.
        /// </summary>
        public TargetState State
        {
            get { return TargetStateMap.Map.MapValueToKey(ITargetProxy.getPrismAdvancedTarget(ProxyObject).getState()); }
        }

        /// <summary>
        /// Queries the device and maps each proxy mode lazily, so every enumeration asks the device
        /// again.
        /// </summary>
        public IEnumerable<WorkingMode> ListSupportedWorkingModes() 
        {
            return ITargetProxy.getPrismAdvancedTarget(ProxyObject).listSupportedWorkingModes().Select(supportedWorkingMode => WorkingModeMap.Map.MapValueToKey(supportedWorkingMode));
        }

        /// <summary>
        /// Fetches the supported list again on each call; WorkingMode's setter relies on this
        /// check.
        /// </summary>
        public bool IsSupported(WorkingMode workingMode)
        {
            return ListSupportedWorkingModes().Contains(workingMode);
        }
        #endregion
        
    }
}
