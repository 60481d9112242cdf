using Java.Lang;
namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Proxy for the .NET signature of the native Android IDirectReflexTargetProxy object.
    /// </summary>
    internal class DirectReflexTarget : TargetBase,
        Brimeto.Ssi.Interfaces.TotalStation.Targets.IDirectReflexTarget
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="proxyObject">Proxy object that marshals calls to and from the native Android SDK.</param>
        /// <param name="targetType">Target type of this instance.</param>
        protected internal DirectReflexTarget(
            Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy proxyObject,
            Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType targetType)
            : base(proxyObject, targetType)
        {
        }

        /// <summary>
        /// Gets or sets the flag to use the direct reflex laser pointer during measurement.
        /// </summary>
        public bool UseLaserPointer
        {
            // Both accessors fetch the direct reflex view from ProxyObject per call, so they
            // always act on the current native target.
            get { return Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy.getDirectReflexTarget(ProxyObject).getLaserPointerActive(); }
            set { Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy.getDirectReflexTarget(ProxyObject).setLaserPointerActive(value); }
        }

        /// <summary>
        /// Gets a flag indicating if the laser is supported by the DIRECT_REF target.
        /// </summary>
        public bool IsLaserSupported
        {
            // Always true for this target type; it is a constant and is not queried from the
            // instrument.
            get { return true; }
        }
    }
}
