/*
 * Presents one native image capture through the public IImageCapture interface by passing each
 * read through to the native proxy it holds. The proxy is stored as an ICaptureProxy and turned
 * into its image-capture view on every use; only the timestamp is cached. Imaging properties are
 * looked up by mapping the public property type to its native key, then wrapped in the matching
 * typed property class. Formats and capture types cross between public and native enums through
 * two nested mapping tables.
 */
using System;
using System.IO;

using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;

using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    class ImageCapture : IImageCapture, IProxyObjectHolder<ICaptureProxy>
    {
        /// <summary>
        /// Filled on the first TimeStamp read and reused after that.
        /// </summary>
        private DateTime? _timeStamp;
        private ICaptureProxy _captureProxy;
        /// <summary>
        /// Not cached: each access calls IImageCaptureProxy.getIImageCapture on the stored
        /// ProxyObject again.
        /// </summary>
        private IImageCaptureProxy IImageCaptureProxy { get { return IImageCaptureProxy.getIImageCapture(this.ProxyObject); } }

        public ImageCapture(IImageCaptureProxy proxy)
        {
            // The image-capture proxy is stored as the general capture proxy, and the
            // image-specific view is recovered through the IImageCaptureProxy property.
            ProxyObject = proxy;            
        }

        public ImageCapture(ICaptureProxy captureProxy)
        {
            ProxyObject = captureProxy;
        }

        #region ICapture Members

        public CaptureType CaptureType
        {
            get { return CaptureTypeMap.Map.MapValueToKey(ProxyObject.getCaptureType());}
        }

        public DateTime TimeStamp
        {
            get 
            {
                if (!_timeStamp.HasValue)
                    _timeStamp = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(IImageCaptureProxy.getTimeStamp());

                return _timeStamp.Value;
            }
        }

        #endregion

        #region IImageCapture

        public bool HasProperty(ImagingPropertyType type)
        {
            // The key check runs first and && short-circuits, so a property type with no native
            // counterpart gives false without calling MapKeyToValue or the native proxy.
            return ImagingPropertyBase.ImagingPropertyTypeMap.Map.HasValueForKey(type)
                && IImageCaptureProxy.hasProperty(ImagingPropertyBase.ImagingPropertyTypeMap.Map.MapKeyToValue(type));
        }

        public bool HasProperty<TImagingProperty>(ImagingPropertyType<TImagingProperty> type)
            where TImagingProperty : IImagingProperty
        {
            return HasProperty((ImagingPropertyType)type);
        }

        public IImagingProperty GetProperty(ImagingPropertyType type)
        {
            var ImagingPropertyProxyObject = IImageCaptureProxy.getProperty(ImagingPropertyBase.ImagingPropertyTypeMap.Map.MapKeyToValue(type));

            // A null from the native side means the capture has no such property, and that null is
            // returned to the caller.
            if (ImagingPropertyProxyObject == null)
                return null;

            // Each branch narrows the native property object with its own IImagingPropertyProxy
            // getter and wraps it in the public class for that type; a type matched by no branch
            // falls through to null.
            if (type == ImagingPropertyType.CameraSpecs)
                return new CameraSpecsProperty(IImagingPropertyProxy.getImagePropertyCameraSpecs(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.Intrinsic)
                return new IntrinsicLensProperty(IImagingPropertyProxy.getImagePropertyIntrinsic(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.IntrinsicImage)
                return new IntrinsicImageProperty(IImagingPropertyProxy.getImagePropertyIntrinsicImage(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.Distortion)
                return new DistortionProperty(IImagingPropertyProxy.getImagePropertyIntrinsicDistortion(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.CameraRelativeToTelescope)
                return new CameraRelativeToTelescopeProperty(IImagingPropertyProxy.getImagePropertyExtrinsicCameraRelativeToTelescope(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.TelescopeRelativeToInstrument)
                return new TelescopeRelativeToInstrumentProperty(IImagingPropertyProxy.getImagePropertyExtrinsicTelescopeRelativeToInstrument(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.WhiteBalance)
                return new WhiteBalanceProperty(IImagingPropertyProxy.getImagePropertyWhiteBalance(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.Flip)
                return new FlipImageProperty(IImagingPropertyProxy.getImagePropertyFlip(ImagingPropertyProxyObject));

            if (type == ImagingPropertyType.DigitalZoomStep)
                return new DigitalZoomStepProperty(IImagingPropertyProxy.getImagePropertyDigitalZoomStep(ImagingPropertyProxyObject));            
            
            if (type == ImagingPropertyType.OpticalZoomStep)
                return new OpticalZoomStepProperty(IImagingPropertyProxy.getImagePropertyOpticalZoomStep(ImagingPropertyProxyObject));
            
            if (type == ImagingPropertyType.CameraID)
                return new CameraIdImageProperty(IImagingPropertyProxy.getCameraImagePropertyCameraId(ImagingPropertyProxyObject));
            
            if (type == ImagingPropertyType.Orientation)
                return new OrientationImageProperty(IImagingPropertyProxy.getCameraImagePropertyOrientation(ImagingPropertyProxyObject));

            return null;
        }

        public TImagingProperty GetProperty<TImagingProperty>(ImagingPropertyType<TImagingProperty> type)
            where TImagingProperty : class, IImagingProperty
        {
            // The result is cast, so a null from GetProperty passes through, while a wrapper of
            // another class throws InvalidCastException.
            return (TImagingProperty)GetProperty((ImagingPropertyType)type);
        }


        public Stream Stream
        {
            get
            {
                var length = IImageCaptureProxy.getStreamLength();
                if (length <= 0)
                    throw new InvalidOperationException();

                // Each read copies the whole image anew. For a length of 1024, a 1024-byte buffer
                // is allocated and getStream must report 1024 bytes written, or the getter throws.
                // The caller then gets a new MemoryStream at position 0 over that buffer.
                var bytes = new byte[length];
                if (length != IImageCaptureProxy.getStream(bytes))
                    throw new InvalidOperationException();

                return new MemoryStream(bytes);
            }
        }

        public int Width
        {
            get { return (int)IImageCaptureProxy.getWidth(); }
        }

        public int Height
        {
            get { return (int)IImageCaptureProxy.getHeight(); }
        }

        public ImageFormatType Format
        {
            // MapValueToKey turns the native format into the public one, using the six pairs in
            // ImageFormatMap below.
            get { return ImageFormatMap.Map.MapValueToKey(IImageCaptureProxy.getFormat()); }
        }

        #endregion

        public ICaptureProxy ProxyObject
        {
            get { return _captureProxy; }
            private set
            {
                _captureProxy = value;
            }
        }

        /// <summary>
        /// Every value except TimeStamp is read from the proxy when asked for, so nothing is
        /// reloaded here and the cached timestamp stays as it is.
        /// </summary>
        public void UpdateFromProxy()
        {
        }

        #region Converter Types
        /// <summary>
        /// Pairs each public image format with its native counterpart; the inherited Map instance
        /// answers lookups in both directions.
        /// </summary>
        private class ImageFormatMap : MappingTable<ImageFormatMap, ImageFormatType, ImageFormatTypeProxy>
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

        /// <summary>
        /// Image is the only pair, matching the single member of CaptureTypeProxy.
        /// </summary>
        public class CaptureTypeMap : MappingTable<CaptureTypeMap, CaptureType, CaptureTypeProxy>
        {
            protected override void Fill()
            {
                Add(CaptureType.Image, CaptureTypeProxy.CT_Image);
            }
        }
        #endregion
    }
}
