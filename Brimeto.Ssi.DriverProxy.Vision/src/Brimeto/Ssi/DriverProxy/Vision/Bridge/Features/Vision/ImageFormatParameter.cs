/*
 * Exposes the driver's image-format capture parameter through the public image and panoramic
 * capture-parameter interfaces. Format types are translated with
 * ImageFormatWrapper.ImageFormatTypeMap, and driver format objects are wrapped in public
 * IImageFormat types. JPEG is the only format type WrapImageFormat turns into a wrapper
 * (ImageFormatJpeg), so CreateImageFormat and the ImageFormat setter deal only in JPEG formats.
 * The current format is cached in imageFormat after its first successful read or any write, while
 * the supported-type queries go to the driver on every call.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    internal class ImageFormatParameter : Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterImageFormat, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IImageCaptureParameter, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameter, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter, Brimeto.Ssi.DriverProxy.Common.Bridge.IProxyObjectHolder<Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy>
    {
        /// <summary>
        /// Cached public wrapper of the current format; null until ImageFormat is set, or read with
        /// a result that WrapImageFormat can wrap.
        /// </summary>
        private Brimeto.Ssi.Interfaces.Vision.Image.IImageFormat imageFormat;
        /// <summary>
        /// Set once in the constructor; every driver call reaches it through ImageFormatProxy.
        /// </summary>
        private readonly Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy proxyObject;
        public Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType Type
        {
            get
            {
                return Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType.ImageFormat;
            }
        }

        public ImageFormatParameter(Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy proxy)
        {
            this.proxyObject = proxy;
        }

        /// <summary>
        /// Iterator, so the driver's supported-type vector is fetched only when enumeration starts,
        /// and again for each enumeration; each entry is mapped to the public ImageFormatType.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Vision.Image.ImageFormatType> ListSupportedImageFormatTypes()
        {
            Brimeto.Ssi.DriverProxy.Vision.Wrapper.ImageFormatTypeVector supportedTypes = this.ImageFormatProxy.listSupportedImageFormatTypes();
            foreach (Brimeto.Ssi.DriverProxy.Vision.Wrapper.ImageFormatTypeProxy typeProxy in supportedTypes)
            {
                yield return Brimeto.Ssi.DriverCommon.MappingTable<ImageFormatWrapper.ImageFormatTypeMap, Brimeto.Ssi.Interfaces.Vision.Image.ImageFormatType, Brimeto.Ssi.DriverProxy.Vision.Wrapper.ImageFormatTypeProxy>.Map.MapValueToKey(typeProxy);
            }
        }

        /// <summary>
        /// Fetches the image-format view of the held proxy on each access instead of storing it.
        /// </summary>
        private Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterImageFormatProxy ImageFormatProxy
        {
            get
            {
                return Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterImageFormat(ProxyObject);
            }
        }

        /// <summary>
        /// Maps the public type to driver form before asking the driver.
        /// </summary>
        public bool IsSupported(Brimeto.Ssi.Interfaces.Vision.Image.ImageFormatType imageFormatType)
        {
            return this.ImageFormatProxy.isSupported(Brimeto.Ssi.DriverCommon.MappingTable<ImageFormatWrapper.ImageFormatTypeMap, Brimeto.Ssi.Interfaces.Vision.Image.ImageFormatType, Brimeto.Ssi.DriverProxy.Vision.Wrapper.ImageFormatTypeProxy>.Map.MapKeyToValue(imageFormatType));
        }

        /// <summary>
        /// Asks the driver for a new format of the mapped type and wraps it. A format whose type
        /// has no wrapper here comes back null from WrapImageFormat and is reported as an
        /// ArgumentException naming the type parameter.
        /// </summary>
        public Brimeto.Ssi.Interfaces.Vision.Image.IImageFormat CreateImageFormat(Brimeto.Ssi.Interfaces.Vision.Image.ImageFormatType type)
        {
            Brimeto.Ssi.Interfaces.Vision.Image.IImageFormat format = this.WrapImageFormat(this.ImageFormatProxy.createImageFormat(Brimeto.Ssi.DriverCommon.MappingTable<ImageFormatWrapper.ImageFormatTypeMap, Brimeto.Ssi.Interfaces.Vision.Image.ImageFormatType, Brimeto.Ssi.DriverProxy.Vision.Wrapper.ImageFormatTypeProxy>.Map.MapKeyToValue(type)));
            if (format == null) {
                throw new System.ArgumentException("Unsupported Image format type.", "type");
            }
            return format;
        }

        /// <summary>
        /// Picks the public wrapper by the type the driver object reports: IFT_Jpeg gives
        /// ImageFormatJpeg, and any other type gives null, which CreateImageFormat turns into an
        /// exception.
        /// </summary>
        private Brimeto.Ssi.Interfaces.Vision.Image.IImageFormat WrapImageFormat(Brimeto.Ssi.DriverProxy.Vision.Wrapper.IImageFormatProxy imageFormatProxy)
        {
            switch (imageFormatProxy.getFormatType()) {
                case Brimeto.Ssi.DriverProxy.Vision.Wrapper.ImageFormatTypeProxy.IFT_Jpeg:
                    return new ImageFormatJpeg(imageFormatProxy);
                default:
                    return null;
            }
        }

        public Brimeto.Ssi.Interfaces.Vision.Image.IImageFormat ImageFormat
        {
            get
            {
                // Lazy load: the driver's current format is used if it has one; otherwise a clone
                // of its default is used, so the default object itself is never wrapped or passed
                // to setImageFormat.
                if (imageFormat == null) {
                    Brimeto.Ssi.DriverProxy.Vision.Wrapper.IImageFormatProxy formatProxy = this.ImageFormatProxy.getImageFormat();
                    if (formatProxy == null) {
                        formatProxy = this.ImageFormatProxy.getDefaultImageFormat().clone();
                    }
                    // If the format is not JPEG, the wrap yields null, the cache stays empty, and
                    // the next read repeats this lookup.
                    imageFormat = this.WrapImageFormat(formatProxy);
                    // Writes the chosen proxy back to the driver, so the driver holds the same
                    // object that was just wrapped; on the default path this gives the driver a
                    // format where it had none.
                    this.ImageFormatProxy.setImageFormat(formatProxy);
                }
                return imageFormat;
            }
            set
            {
                // Only ImageFormatJpeg instances are accepted, because the driver is given their
                // underlying ProxyObject; any other IImageFormat, and null, throw.
                ImageFormatJpeg jpegFormat = value as ImageFormatJpeg;
                if (jpegFormat == null) {
                    throw new System.ArgumentException("Unknown ImageFormat subclass");
                }
                imageFormat = value;
                this.ImageFormatProxy.setImageFormat(jpegFormat.ProxyObject);
            }
        }

        public Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy ProxyObject
        {
            get
            {
                return this.proxyObject;
            }
        }

        /// <summary>
        /// Does nothing; the cached imageFormat is left as it is.
        /// </summary>
        public void UpdateFromProxy()
        {
        }
    }
}
