using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.Interfaces.TotalStation.ServiceInfo;

namespace Brimeto.Ssi.Interfaces.TotalStation.ServiceInfo
{
    /// <summary>
    /// Typed identifiers for total station service information, following the pattern of the
    /// interface type identifiers.
    /// </summary>
    public class ServiceInfoTypeTotalStation : ServiceInfoType
    {
        /// <summary>
        /// Laser needs service service info type.
        /// </summary>
        public static readonly ServiceInfoType<ILaserNeedsServiceInfo> LaserNeedsService = new ServiceInfoType<ILaserNeedsServiceInfo>("LaserNeedsService");

        /// <summary>
        /// Laser low power runtime service info type.
        /// </summary>
        public static readonly ServiceInfoType<ILaserLowPowerRuntimeInfo> LaserLowPowerRuntime = new ServiceInfoType<ILaserLowPowerRuntimeInfo>("LaserLowPowerRuntime");

        /// <summary>
        /// Laser high power runtime service info type.
        /// </summary>
        public static readonly ServiceInfoType<ILaserHighPowerRuntimeInfo> LaserHighPowerRuntime = new ServiceInfoType<ILaserHighPowerRuntimeInfo>("LaserHighPowerRuntime");

        /// <summary>
        /// Private constructor: the three static fields are the only instances of this type, so
        /// callers can compare them by reference.
        /// </summary>
        private ServiceInfoTypeTotalStation(string name) : base(name)
        {
        }
    }
}
