/*
 * Wraps a reflective foil sticker target proxy, inheriting the size property of the sized prism
 * target without adding members.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    class ReflectiveFoilStickerTarget : PrismWithSizeTarget, IReflectiveFoilStickerTarget
    {
        protected internal ReflectiveFoilStickerTarget(ITargetProxy proxyObject, TargetType targetType)
            : base(proxyObject, targetType)
        {
        }
    }
}
