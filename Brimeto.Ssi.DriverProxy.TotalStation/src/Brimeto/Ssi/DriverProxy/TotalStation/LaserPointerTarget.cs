using System;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Target implementation for laser pointer.
    /// </summary>
    class LaserPointerTarget : DirectReflexTarget, ILaserPointerAdvancedTarget
    {
        #region private methods and types

        /// <summary>
        /// Converts the laser pointer operation modes between the c# and java layers
        /// </summary>
        private class LaserPointerOperationModeMap : MappingTable<LaserPointerOperationModeMap, LaserPointerOperationMode, LaserPointerOperationModeProxy>
        {
            /// <summary>
            /// Fills the table in the Mapping Table base
            /// </summary>
            protected override void Fill()
            {
                // Managed and proxy operation modes pair one to one; a mode missing here cannot be
                // mapped.
                Add(LaserPointerOperationMode.Off, LaserPointerOperationModeProxy.LPOM_Off);
                Add(LaserPointerOperationMode.LowLight, LaserPointerOperationModeProxy.LPOM_LowLight);
                Add(LaserPointerOperationMode.Standard, LaserPointerOperationModeProxy.LPOM_Standard);
                Add(LaserPointerOperationMode.ExtendedRangeFlashing, LaserPointerOperationModeProxy.LPOM_ExtendedRangeFlashing);
            }
        }

        /// <summary>
        /// Helper that fetches the advanced sub-target from the proxy on every access.
        /// </summary>
        private ILaserPointerAdvancedTargetProxy AdvancedProxy
        {
            get
            {
                return ITargetProxy.getLaserPointerAdvancedTarget(ProxyObject);
            }
        }

        #endregion

        /// <summary>
        /// Constructor, only accessible by friends
        /// </summary>
        /// <param name="proxyObject">
        /// The target object proxy above the specific Java s2 API layer.
        /// </param>
        /// <param name="targetType">
        /// Type of the target object.
        /// </param>
        internal protected LaserPointerTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }

        #region API implementation

        /// <summary>
        /// Operation mode of the laser pointer; the getter reads the current mode back from the
        /// device.
        /// </summary>
        public LaserPointerOperationMode OperationMode
        {
            get
            {
                return LaserPointerOperationModeMap.Map.MapValueToKey(ITargetProxy.getLaserPointerAdvancedTarget(ProxyObject).getLaserPointerAdvancedOperationMode());
            }

            // The assigned value is never used; the setter only reads the current mode, so setting
            // OperationMode leaves the device unchanged.
            set
            {
                //In API 1.20 there was no implementation of OperationMode in C++.
                ITargetProxy.getLaserPointerAdvancedTarget(ProxyObject).getLaserPointerAdvancedOperationMode();
            }
        }

        #endregion
    }
}
