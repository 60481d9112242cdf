using System;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Target that exposes the green high power laser's mode, distance and state by forwarding each
    /// access to the proxy's green high power laser sub-target.
    /// </summary>
    class GreenHighPowerLaserTarget : TargetBase, IGreenHighPowerLaserTarget
    {
        /// <summary>
        /// Converts the laser modes between the c# and java layers
        /// </summary>
        private class GreenHighPowerLaserModeMap : MappingTable<GreenHighPowerLaserModeMap, GreenHighPowerLaserMode, GreenHighPowerLaserModeProxy>
        {
            /// <summary>
            /// Fills the table in the Mapping Table base
            /// </summary>
            protected override void Fill()
            {
                // Each Add pairs one managed mode with one proxy mode; a mode left out of this
                // table cannot be converted in either direction.
                Add(GreenHighPowerLaserMode.Off, GreenHighPowerLaserModeProxy.GPLM_Off);
                Add(GreenHighPowerLaserMode.Low, GreenHighPowerLaserModeProxy.GPLM_Low);
                Add(GreenHighPowerLaserMode.High, GreenHighPowerLaserModeProxy.GPLM_High);
            }
        }

        /// <summary>
        /// Converts the laser state between the c# and java layers
        /// </summary>
        private class GreenHighPowerLaserStateMap : MappingTable<GreenHighPowerLaserStateMap, GreenHighPowerLaserState, GreenHighPowerLaserStateProxy>
        {
            /// <summary>
            /// Fills the table in the Mapping Table base
            /// </summary>
            protected override void Fill()
            {
                // Only these four states are mapped, so the State getter can translate only a
                // proxy state listed here.
                Add(GreenHighPowerLaserState.Ok, GreenHighPowerLaserStateProxy.GPLS_Ok);
                Add(GreenHighPowerLaserState.Overheat, GreenHighPowerLaserStateProxy.GPLS_Overheat);
                Add(GreenHighPowerLaserState.OverheatShutdown, GreenHighPowerLaserStateProxy.GPLS_OverheatShutdown);
                Add(GreenHighPowerLaserState.Service, GreenHighPowerLaserStateProxy.GPLS_Service);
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
        internal protected GreenHighPowerLaserTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }

        #region API implementation
        public GreenHighPowerLaserMode LaserMode
        {
            // The mode is read from the device on every get and nothing is cached, so two reads
            // can differ if the device changes mode.
            get { return GreenHighPowerLaserModeMap.Map.MapValueToKey(ITargetProxy.getGreenHighPowerLaserTarget(ProxyObject).getLaserMode()); }
            // Unlike the prism targets, this setter does not check support first; any managed mode
            // found in the table is passed to the device.
            set { ITargetProxy.getGreenHighPowerLaserTarget(ProxyObject).setLaserMode(GreenHighPowerLaserModeMap.Map.MapKeyToValue(value)); }
        }

        public double Distance
        {
            // The distance is passed through in both directions unconverted, so its unit is the
            // one the proxy uses.
            get { return ITargetProxy.getGreenHighPowerLaserTarget(ProxyObject).getDistance(); }
            set { ITargetProxy.getGreenHighPowerLaserTarget(ProxyObject).setDistance(value); }
        }

        public GreenHighPowerLaserState State
        {
            get { return GreenHighPowerLaserStateMap.Map.MapValueToKey(ITargetProxy.getGreenHighPowerLaserTarget(ProxyObject).getState()); }
            // The private setter ignores its value, so callers can only read the state that the
            // device reports.
            private set
            {
                //do nothing - readonly
            }
        }
        #endregion
    }
}
