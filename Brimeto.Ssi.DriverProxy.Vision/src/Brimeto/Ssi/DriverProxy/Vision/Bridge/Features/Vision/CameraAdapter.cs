/*
 * Adapts a native camera proxy to the SDK camera base. The constructor maps the proxy's camera
 * info to its SDK key for the base class. Properties asks the proxy for every known imaging
 * property type on each enumeration and wraps the typed native view of each one. Features builds
 * the image, panorama and video adapters on first access and reuses them afterwards. The static
 * helpers convert capture parameters in both directions: WrapCaptureParameter picks a wrapper
 * class by the native type through CaptureParameterTypeMap, and ToProxyVector collects the native
 * proxies behind SDK parameters into a native vector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon.Interfaces.Vision.Camera;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Camera;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// A camera of the instrument over its native proxy: its imaging properties and its image, panorama and video
    /// features, each feature wrapped once. The static members turn capture parameters from and to their proxies.
    /// </summary>
    internal class CameraAdapter : CameraBase, IProxyObjectHolder<ICameraProxy>
    {
        /// <summary>
        /// Only the panorama and video feature adapters receive the sensor; the image feature
        /// adapter is built without it.
        /// </summary>
        private readonly ProxySensor proxySensor;
        /// <summary>
        /// Stays null until Features is first read, then is kept for the adapter's lifetime.
        /// Features the proxy reports later are never added.
        /// </summary>
        private List<ICameraFeature> features;

        /// <summary>
        /// The camera info is converted value-to-key before either field is set, so cameraProxy
        /// must be non-null.
        /// </summary>
        public CameraAdapter(ProxySensor proxySensor, ICameraProxy cameraProxy)
            : base(SsiVision.CameraInformationMap.Map.MapValueToKey(cameraProxy.getCameraInfo()))
        {
            this.proxySensor = proxySensor;
            ProxyObject = cameraProxy;
        }

        public ICameraProxy ProxyObject { get; }

        /// <summary>Each property the camera has, read anew from the proxy.</summary>
        public override IEnumerable<IImagingProperty> Properties
        {
            get
            {
                // This is an iterator: nothing runs until it is enumerated, and each enumeration
                // queries the proxy again. Results follow the order of ImagingPropertyTypes.
                foreach (ImagingPropertyType type in ImagingPropertyTypes)
                {
                    // Converts the SDK property type to its native counterpart through
                    // ImagingPropertyBase's shared map.
                    ImagingPropertyTypeProxy typeProxy = ImagingPropertyBase.ImagingPropertyTypeMap.Map.MapKeyToValue(type);
                    // Types the camera does not have are skipped, so absent properties never
                    // appear as nulls in the sequence.
                    if (!ProxyObject.hasProperty(typeProxy))
                        continue;
                    IImagingProperty property = WrapProperty(type, ProxyObject.getProperty(typeProxy));
                    // WrapProperty returns null for a null proxy or an unhandled type, and such
                    // entries are dropped here.
                    if (property != null)
                        yield return property;
                }
            }
        }

        protected override IEnumerable<ICameraFeature> Features
        {
            get
            {
                if (features == null)
                {
                    var list = new List<ICameraFeature>();
                    // Adapters are added in the order image, panorama, video, each only if the
                    // proxy reports that feature. A camera with image and video features yields
                    // two adapters.
                    if (ProxyObject.hasFeature(CameraFeatureTypeProxy.CFT_Image))
                        list.Add(new CameraFeatureImageAdapter(ICameraFeatureProxy.getCameraFeatureImage(ProxyObject.getFeature(CameraFeatureTypeProxy.CFT_Image))));
                    if (ProxyObject.hasFeature(CameraFeatureTypeProxy.CFT_Panorama))
                        list.Add(new PanoramaFeatureAdapter(proxySensor, ICameraFeatureProxy.getCameraFeaturePanorama(ProxyObject.getFeature(CameraFeatureTypeProxy.CFT_Panorama))));
                    if (ProxyObject.hasFeature(CameraFeatureTypeProxy.CFT_Video))
                        list.Add(new CameraVideoFeature(proxySensor, ICameraFeatureProxy.getCameraFeatureVideo(ProxyObject.getFeature(CameraFeatureTypeProxy.CFT_Video))));
                    // The field is assigned only after the whole list is built. If a getFeature
                    // call throws, features stays null and the next read tries again.
                    features = list;
                }
                return features;
            }
        }

        /// <summary>
        /// Has no body: only the feature list is cached, and properties are read from the proxy
        /// every time anyway.
        /// </summary>
        public void UpdateFromProxy()
        {
        }

        /// <summary>
        /// Only the types listed here are ever queried, even if the proxy has others. Their order
        /// is the order Properties yields them in.
        /// </summary>
        private static readonly ImagingPropertyType[] ImagingPropertyTypes =
        {
            ImagingPropertyType.CameraSpecs, ImagingPropertyType.Intrinsic, ImagingPropertyType.IntrinsicImage, ImagingPropertyType.Distortion,
            ImagingPropertyType.CameraRelativeToTelescope, ImagingPropertyType.TelescopeRelativeToInstrument, ImagingPropertyType.WhiteBalance,
            ImagingPropertyType.Flip, ImagingPropertyType.DigitalZoomStep, ImagingPropertyType.OpticalZoomStep, ImagingPropertyType.CameraID,
            ImagingPropertyType.Orientation,
        };

        /// <summary>
        /// Tests the type against each case in turn. The matching case casts the generic proxy to
        /// its typed view through a static getter and wraps that view. An unlisted type returns
        /// null.
        /// </summary>
        private static IImagingProperty WrapProperty(ImagingPropertyType type, IImagingPropertyProxy proxy)
        {
            if (proxy == null)
                return null;
            if (type == ImagingPropertyType.CameraSpecs)
                return new CameraSpecsProperty(IImagingPropertyProxy.getImagePropertyCameraSpecs(proxy));
            if (type == ImagingPropertyType.Intrinsic)
                return new IntrinsicLensProperty(IImagingPropertyProxy.getImagePropertyIntrinsic(proxy));
            if (type == ImagingPropertyType.IntrinsicImage)
                return new IntrinsicImageProperty(IImagingPropertyProxy.getImagePropertyIntrinsicImage(proxy));
            if (type == ImagingPropertyType.Distortion)
                return new DistortionProperty(IImagingPropertyProxy.getImagePropertyIntrinsicDistortion(proxy));
            if (type == ImagingPropertyType.CameraRelativeToTelescope)
                return new CameraRelativeToTelescopeProperty(IImagingPropertyProxy.getImagePropertyExtrinsicCameraRelativeToTelescope(proxy));
            if (type == ImagingPropertyType.TelescopeRelativeToInstrument)
                return new TelescopeRelativeToInstrumentProperty(IImagingPropertyProxy.getImagePropertyExtrinsicTelescopeRelativeToInstrument(proxy));
            if (type == ImagingPropertyType.WhiteBalance)
                return new WhiteBalanceProperty(IImagingPropertyProxy.getImagePropertyWhiteBalance(proxy));
            if (type == ImagingPropertyType.Flip)
                return new FlipImageProperty(IImagingPropertyProxy.getImagePropertyFlip(proxy));
            if (type == ImagingPropertyType.DigitalZoomStep)
                return new DigitalZoomStepProperty(IImagingPropertyProxy.getImagePropertyDigitalZoomStep(proxy));
            if (type == ImagingPropertyType.OpticalZoomStep)
                return new OpticalZoomStepProperty(IImagingPropertyProxy.getImagePropertyOpticalZoomStep(proxy));
            if (type == ImagingPropertyType.CameraID)
                return new CameraIdImageProperty(IImagingPropertyProxy.getCameraImagePropertyCameraId(proxy));
            if (type == ImagingPropertyType.Orientation)
                return new OrientationImageProperty(IImagingPropertyProxy.getCameraImagePropertyOrientation(proxy));
            return null;
        }

        /// <summary>The SDK capture parameter over a native one, by the native parameter's type.</summary>
        internal static ICaptureParameter WrapCaptureParameter(ICaptureParameterProxy proxy)
        {
            // A null proxy gives null rather than an exception.
            if (proxy == null)
                return null;
            // The native type is mapped back to the SDK enum before the switch. Unlike
            // WrapProperty, each wrapper receives the generic proxy, not a typed view.
            switch (CaptureParameterTypeMap.Map.MapValueToKey(proxy.getType()))
            {
                case CaptureParameterType.WhiteBalance:
                    return new WhiteBalanceCaptureParameter(proxy);
                case CaptureParameterType.Brightness:
                    return new CaptureBrightnessParameter(proxy);
                case CaptureParameterType.Sharpness:
                    return new SharpnessCaptureParameter(proxy);
                case CaptureParameterType.VideoDigitalZoom:
                    return new VideoDigitalZoomCaptureParameter(proxy);
                case CaptureParameterType.OpticalZoom:
                    return new OpticalZoomParameter(proxy);
                case CaptureParameterType.ImageFormat:
                    return new ImageFormatParameter(proxy);
                case CaptureParameterType.Frame:
                    return new CaptureFrameParameter(proxy);
                case CaptureParameterType.PanoramaOverlap:
                    return new PanoramaOverlapCaptureParameter(proxy);
                case CaptureParameterType.ImageResolution:
                    return new ImageResolutionCaptureParameter(proxy);
                case CaptureParameterType.VideoResolution:
                    return new VideoResolutionCaptureParameter(proxy);
                case CaptureParameterType.VideoQuality:
                    return new VideoQualityCaptureParameter(proxy);
                case CaptureParameterType.FrameRateMaximum:
                    return new FrameRateMaximumParameter(proxy);
                default:
                    // Reached only for a mapped type that has no case here. All twelve entries in
                    // CaptureParameterTypeMap have a case.
                    throw new NotSupportedException("Capture parameter type " + proxy.getType() + " is not supported.");
            }
        }

        /// <summary>The native vector of the parameters' proxies; each parameter must be one this assembly made.</summary>
        internal static ICaptureParameterVector ToProxyVector<TCaptureParameter>(IEnumerable<TCaptureParameter> captureParameters)
            where TCaptureParameter : ICaptureParameter
        {
            // A new native vector is built on every call and handed to the caller.
            var vector = new ICaptureParameterVector();
            // A null sequence is treated as empty, giving an empty vector.
            foreach (TCaptureParameter parameter in captureParameters ?? Enumerable.Empty<TCaptureParameter>())
            {
                // Only parameters that expose their native proxy can be converted; any other
                // implementation throws. Items already added before that point are not returned.
                if (!(parameter is IProxyObjectHolder<ICaptureParameterProxy> holder))
                    throw new ArgumentException("Unknown ICaptureParameter subclass", nameof(captureParameters));
                // Adds the ProxyObject the parameter holds, keeping the order of the input
                // sequence.
                vector.Add(holder.ProxyObject);
            }
            return vector;
        }

        /// <summary>
        /// Pairs each SDK capture parameter type one-to-one with its native type. Supporting a new
        /// type takes both an entry here and a case in WrapCaptureParameter, or that method throws
        /// NotSupportedException for it.
        /// </summary>
        internal class CaptureParameterTypeMap : Brimeto.ContractsProxy.Bridge.MappingTable<CaptureParameterTypeMap, CaptureParameterType, CaptureParameterTypeProxy>
        {
            protected override void Fill()
            {
                Add(CaptureParameterType.WhiteBalance, CaptureParameterTypeProxy.CPT_WhiteBalance);
                Add(CaptureParameterType.Brightness, CaptureParameterTypeProxy.CPT_Brightness);
                Add(CaptureParameterType.Sharpness, CaptureParameterTypeProxy.CPT_Sharpness);
                Add(CaptureParameterType.VideoDigitalZoom, CaptureParameterTypeProxy.CPT_VideoDigitalZoom);
                Add(CaptureParameterType.OpticalZoom, CaptureParameterTypeProxy.CPT_OpticalZoom);
                Add(CaptureParameterType.ImageFormat, CaptureParameterTypeProxy.CPT_ImageFormat);
                Add(CaptureParameterType.Frame, CaptureParameterTypeProxy.CPT_Frame);
                Add(CaptureParameterType.PanoramaOverlap, CaptureParameterTypeProxy.CPT_PanoramaOverlap);
                Add(CaptureParameterType.ImageResolution, CaptureParameterTypeProxy.CPT_ImageResolution);
                Add(CaptureParameterType.VideoResolution, CaptureParameterTypeProxy.CPT_VideoResolution);
                Add(CaptureParameterType.VideoQuality, CaptureParameterTypeProxy.CPT_VideoQuality);
                Add(CaptureParameterType.FrameRateMaximum, CaptureParameterTypeProxy.CPT_FrameRateMaximum);
            }
        }
    }
}
