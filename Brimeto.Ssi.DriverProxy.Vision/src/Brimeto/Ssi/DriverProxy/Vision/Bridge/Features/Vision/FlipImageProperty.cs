/*
 * Reads the camera image flip mode from an imaging property proxy and translates the proxy's flip
 * enum into the public FlipType through a private two-entry mapping table.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Image property flip. Supplies the camera image flip mode.
    /// </summary>
    internal class FlipImageProperty : ImagingPropertyBase, IImagePropertyFlip
    {
        /// <summary>
        ///     Construct FlipImageProperty. 
        /// </summary>
        /// <param name="proxy"></param>
        public FlipImageProperty(IImagingPropertyProxy proxy) : base(proxy) { }
        
        /// <summary>
        /// Read from the proxy on every access and then mapped value-to-key, so the proxy enum is
        /// the value side of the table.
        /// </summary>
        public FlipType FlipType { get { return MappingTable<FlipTypeMap, FlipType, FlipTypeProxy>.Map.MapValueToKey(IImagingPropertyProxy.getImagePropertyFlip(ProxyObject).getFlipType()); } }

		private class FlipTypeMap : MappingTable<FlipTypeMap, FlipType, FlipTypeProxy>
        {
            protected override void Fill()
            {
                // HorizontalAndVertical and None are the only two pairs filled into the table.
                Add(FlipType.HorizontalAndVertical, FlipTypeProxy.FT_HorizontalAndVertical);
                Add(FlipType.None, FlipTypeProxy.FT_NotFlipped);
            }
        }
    }
}
