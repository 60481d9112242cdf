using Java.Lang;
namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Proxy for the .NET signature of the native Android DirectReflexHighPowerLaserTargetProxy object.
    /// </summary>
    internal class DirectReflexHighPowerLaserTarget : DirectReflexTarget,
        Brimeto.Ssi.Interfaces.TotalStation.Targets.IDirectReflexHighPowerLaserTarget
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="proxyObject">Proxy object that marshals calls to and from the native Android SDK.</param>
        /// <param name="targetType">Target type of this instance.</param>
        protected internal DirectReflexHighPowerLaserTarget(
            Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy proxyObject,
            Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType targetType)
            : base(proxyObject, targetType)
        {
        }

        /// <summary>
        /// Gets the extra offset used by the laser when measuring a DIRECT_REF target.
        /// </summary>
        public double LaserOffset
        {
            get
            {
                // The high power laser view is obtained from ProxyObject on each read rather than
                // stored.
                return Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy.getDirectReflexHighPowerLaserTarget(ProxyObject).getLaserOffset();
            }
        }
    }
}
