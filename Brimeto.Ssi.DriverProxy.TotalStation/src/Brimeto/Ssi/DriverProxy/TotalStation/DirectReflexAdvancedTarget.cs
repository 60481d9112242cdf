using System;
using Java.Lang;
namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Proxy for the .NET signature of the native Android IDirectReflexAdvancedTargetProxy object.
    /// </summary>
    internal class DirectReflexAdvancedTarget : DirectReflexTarget,
        Brimeto.Ssi.Interfaces.TotalStation.Targets.IDirectReflexAdvancedTarget
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="proxyObject">Proxy object that marshals calls to and from the native Android SDK.</param>
        /// <param name="targetType">Target type of this instance.</param>
        protected internal DirectReflexAdvancedTarget(
            Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy proxyObject,
            Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType targetType)
            : base(proxyObject, targetType)
        {
        }

        /// <summary>
        /// Flag to enable weak signal measurements.
        /// </summary>
        public bool UseWeakSignal
        {
            // Every access resolves the advanced-target view from ProxyObject again through
            // JavaIDirectReflexAdvancedTarget; no native reference is cached.
            get { return JavaIDirectReflexAdvancedTarget.isUsingWeakSignal(); }
            set { JavaIDirectReflexAdvancedTarget.useWeakSignal(value); }
        }

        /// <summary>
        /// Gets the DR Minimum Distance Range limit of the instrument.
        /// </summary>
        public double DRSearchRangeMinLimit
        {
            // Limits are read-only and come from the instrument, bounding the values that
            // DRSearchRangeMin and DRSearchRangeMax may hold.
            get { return JavaIDirectReflexAdvancedTarget.getDRSearchRangeMinLimit(); }
        }

        /// <summary>
        /// Gets the DR Maximum Distance Range limit of the instrument.
        /// </summary>
        public double DRSearchRangeMaxLimit
        {
            get { return JavaIDirectReflexAdvancedTarget.getDRSearchRangeMaxLimit(); }
        }

        /// <summary>
        /// The value is passed through unchanged; any checks against the limits or against
        /// DRSearchRangeMax happen on the native side, not here.
        /// </summary>
        public double DRSearchRangeMin
        {
            get { return JavaIDirectReflexAdvancedTarget.getDRSearchRangeMin(); }
            set { JavaIDirectReflexAdvancedTarget.setDRSearchRangeMin(value); }
        }

        public double DRSearchRangeMax
        {
            get { return JavaIDirectReflexAdvancedTarget.getDRSearchRangeMax(); }
            set { JavaIDirectReflexAdvancedTarget.setDRSearchRangeMax(value); }
        }

        /// <summary>
        /// Converts the generic target proxy into its advanced direct reflex view on every get.
        /// </summary>
        private Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IDirectReflexAdvancedTargetProxy JavaIDirectReflexAdvancedTarget
        {
            get { return Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy.getDirectReflexAdvancedTarget(ProxyObject); }
        }
    }
}
