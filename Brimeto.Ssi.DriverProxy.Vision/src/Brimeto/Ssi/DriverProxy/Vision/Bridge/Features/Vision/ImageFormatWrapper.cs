/*
 * Presents a native image format proxy as an SDK ImageFormatBasic. The native format type is
 * converted through ImageFormatTypeMap and passed to the base class. The proxy is kept so callers
 * can get the native object back through ProxyObject.
 */
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// The format type is fixed at construction from the proxy value, and UpdateFromProxy does
    /// nothing, so later changes on the proxy are not seen here.
    /// </summary>
    class ImageFormatWrapper : ImageFormatBasic, IProxyObjectHolder<IImageFormatProxy>
    {
        private readonly IImageFormatProxy _imageFormatProxy;

        /// <summary>
        /// imageFormatProxy must be non-null, because getFormatType is called on it before the
        /// field is assigned.
        /// </summary>
        public ImageFormatWrapper(IImageFormatProxy imageFormatProxy)
            : base(ImageFormatTypeMap.Map.MapValueToKey(imageFormatProxy.getFormatType()))
        {
            _imageFormatProxy = imageFormatProxy;
        }

        public IImageFormatProxy ProxyObject
        {
            get { return _imageFormatProxy; }
        }

        public void UpdateFromProxy()
        {
        }

        /// <summary>
        /// Pairs the six same-named members one-to-one. The constructor uses it in the
        /// native-to-SDK direction.
        /// </summary>
        public class ImageFormatTypeMap : MappingTable<ImageFormatTypeMap, ImageFormatType, ImageFormatTypeProxy>
        {
            protected override void Fill()
            {
                Add(ImageFormatType.IFT_Bmp, ImageFormatTypeProxy.IFT_Bmp);
                Add(ImageFormatType.IFT_H264, ImageFormatTypeProxy.IFT_H264);
                Add(ImageFormatType.IFT_Jpeg, ImageFormatTypeProxy.IFT_Jpeg);
                Add(ImageFormatType.IFT_Raw, ImageFormatTypeProxy.IFT_Raw);
                Add(ImageFormatType.IFT_RgbaPixels32NoHeader, ImageFormatTypeProxy.IFT_RgbaPixels32NoHeader);
                Add(ImageFormatType.IFT_RGB_Tiff, ImageFormatTypeProxy.IFT_RGB_Tiff);
            }
        }
    }
}
