using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Common base for all target wrappers. It holds the proxy that SetTarget passes back to the
    /// sensor, and the type fixed at construction.
    /// </summary>
    class TargetBase : ITarget, IProxyObjectHolder<ITargetProxy>
    {
        /// <summary>
        /// Type of the target.
        /// </summary>
        private TargetType _targetType;

        /// <summary>
        /// Target proxy object (private).
        /// </summary>
        private ITargetProxy _targetProxyObject;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="proxyObject">The target proxy.</param>
        /// <param name="targetType">The target Type</param>
        protected TargetBase(ITargetProxy proxyObject, TargetType targetType)
        {
            // Both values are set only here; the private setters keep them fixed for the life of
            // the wrapper.
            TargetType = targetType;
            ProxyObject = proxyObject;
        }

        /// <summary>
        /// Type of the target.
        /// </summary>
        public TargetType TargetType
        {
            get => _targetType;
            private set => _targetType = value;
        }

        public ITargetProxy ProxyObject
        {
            get => _targetProxyObject;
            private set => _targetProxyObject = value;
        }

        /// <summary>
        /// Does nothing. Derived classes read settings through the proxy on each access, so there
        /// is no local state to refresh.
        /// </summary>
        public void UpdateFromProxy()
        {
        }
    }
}
