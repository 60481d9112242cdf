
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// A set of properties used for color balancing the white value for an image.
    /// </summary>
    /// <remarks>
    /// At least a single value determination is needed. This is typically performed for a new set of camera settings
    /// by measuring a a white target such as the 18% gray card. The resulting offsets can than be used for the entire
    /// measurement and camera setting set to balance the image capture process.
    /// </remarks>
    internal class WhiteBalanceProperty : ImagingPropertyBase, IImagePropertyWhiteBalance
    {
        /// <summary>
        /// Kept because WhiteBalanceType asks the proxy on every read; there is no cached copy to
        /// refresh.
        /// </summary>
        private readonly IImagePropertyWhiteBalanceProxy _proxy;

        /*
		 * CONSTRUCTORS
		 */
        public WhiteBalanceProperty(IImagePropertyWhiteBalanceProxy proxy): base(proxy)
        {
            // The same proxy is also passed to the base; this field is the one the getter uses.
            _proxy = proxy;
        }


        /*
		 * PROPERTIES
		 */
        /// <summary>
        /// Describes white balance settings and if supported the set camera specifications used to determine these values.
        /// </summary>
        public Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType WhiteBalanceType => WhiteBalanceTypeMap.Map.MapValueToKey(_proxy.getWhiteBalanceType());

        /// <summary>
        /// Maps between the interface enum and the proxy enum; WhiteBalanceType uses MapValueToKey
        /// to translate the proxy value into the interface value.
        /// </summary>
        private class WhiteBalanceTypeMap : Brimeto.ContractsProxy.Bridge.MappingTable<WhiteBalanceTypeMap, Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType, WhiteBalanceTypeProxy>
        {
            protected override void Fill()
            {
                Add(Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType.Automatic, WhiteBalanceTypeProxy.WBT_Automatic);
                Add(Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType.AutomaticSimple, WhiteBalanceTypeProxy.WBT_AutomaticSimple);
                Add(Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType.Daylight, WhiteBalanceTypeProxy.WBT_Daylight);
                Add(Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType.Cloudy, WhiteBalanceTypeProxy.WBT_Cloudy);
                Add(Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType.LightBulb, WhiteBalanceTypeProxy.WBT_LightBulb);
                Add(Brimeto.Ssi.Interfaces.Vision.Image.WhiteBalanceType.Neon, WhiteBalanceTypeProxy.WBT_Neon);
            }
        }
    }
}
