// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame), which can't be had:
// written from its callers in Brimeto.Ssi.DriverProxy.Scanner and Brimeto.Ssi.DriverProxy.Vision, with only the members they use.
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.Interfaces.Utilities.Frame;
using Brimeto.Ssi.Interfaces.Utilities.Types;

namespace Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame
{
    public static class Frame
    {
        /// <summary>The SDK frame over a native frame; null for none.</summary>
        public static IFrame MapFrame(IFrameProxy frameProxy)
        {
            return frameProxy == null ? null : new ProxyFrame(frameProxy);
        }

        /// <summary>A frame that stands for a native frame, so it can be handed back to the native side.</summary>
        private sealed class ProxyFrame : IFrame, IProxyObjectHolder<IFrameProxy>
        {
            public ProxyFrame(IFrameProxy proxyObject)
            {
                ProxyObject = proxyObject;
                UpdateFromProxy();
            }

            public FrameType FrameType { get; private set; }

            public IFrameProxy ProxyObject { get; }

            public void UpdateFromProxy()
            {
                FrameType = FrameTypeMap.Map.MapValueToKey(ProxyObject.getFrameType());
            }
        }

        public class FrameTypeMap : MappingTable<FrameTypeMap, FrameType, FrameTypeProxy>
        {
            protected override void Fill()
            {
                Add(FrameType.Rectangular, FrameTypeProxy.FT_Rectangular);
                Add(FrameType.Complementary, FrameTypeProxy.FT_Complementary);
                Add(FrameType.Polygonal, FrameTypeProxy.FT_Polygonal);
                Add(FrameType.Full, FrameTypeProxy.FT_Full);
                Add(FrameType.Ring, FrameTypeProxy.FT_Ring);
                Add(FrameType.Dome, FrameTypeProxy.FT_Dome);
                Add(FrameType.Planar, FrameTypeProxy.FT_Planar);
            }
        }
    }
}
