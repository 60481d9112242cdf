using Java.Lang;
namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Proxy for the .NET signature of the native Android 360 degree cateye target.
    /// </summary>
    internal class Cateye360DegreeTarget : PrismWithSizeTarget,
                                           Brimeto.Ssi.Interfaces.TotalStation.Targets.ICateye360DegreeTarget
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="proxyObject">Proxy object that marshals calls to and from the native Android SDK.</param>
        /// <param name="targetType">Target type of this instance.</param>
        protected internal Cateye360DegreeTarget(
            Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy proxyObject,
            Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType targetType)
            : base(proxyObject, targetType)
        {
        }
    }
}
