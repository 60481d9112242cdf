using Java.Lang;
namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Proxy for the .NET signature of the native Android cateye sticker target.
    /// </summary>
    internal class CateyeStickerTarget : PrismWithSizeTarget,
        Brimeto.Ssi.Interfaces.TotalStation.Targets.ICateyeStickerTarget
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="proxyObject">Proxy object that marshals calls to and from the native Android SDK.</param>
        /// <param name="targetType">Target type of this instance.</param>
        protected internal CateyeStickerTarget(
            Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetProxy proxyObject,
            Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType targetType)
            : base(proxyObject, targetType)
        {
        }
    }
}
