// The native entry points of the vision library (Brimeto.Ssi.CSWrapped.Vision) that this assembly's proxies call and
// VisionNative.cs lacks, declared as the proxies call them: the library is an instrument's driver and can't be had
// here, so each call fails with DllNotFoundException, as it would on any machine without it.
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Vision.Wrapper
{
    partial class VisionNative
    {
        /// <summary>
        /// Each declaration binds through an explicit EntryPoint equal to its method name. The
        /// library is named without an extension, so the runtime adds the platform's prefix and
        /// suffix. Entries are resolved on first call, so a missing export fails only the call that
        /// needs it. HandleRef arguments pass just the pointer and keep the managed wrapper alive
        /// until the call returns. By convention the first handle is the object the call acts on
        /// and the second is its argument.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeatureFocusProxy_removeFocusStateChangedListener")]
        public static extern void CSharp_ICameraFeatureFocusProxy_removeFocusStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Same two-handle shape as the other listener removals. A null listener wrapper reaches
        /// native code as a zero pointer through its getCPtr.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeaturePanoramaProxy_removePanoramaImageListener")]
        public static extern void CSharp_ICameraFeaturePanoramaProxy_removePanoramaImageListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes a panorama state listener. The arguments are the feature handle, then the
        /// listener handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeaturePanoramaProxy_removePanoramaStateListener")]
        public static extern void CSharp_ICameraFeaturePanoramaProxy_removePanoramaStateListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes a panorama status listener, with the same argument order as the calls above.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeaturePanoramaProxy_removePanoramaStatusListener")]
        public static extern void CSharp_ICameraFeaturePanoramaProxy_removePanoramaStatusListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Returns a raw native pointer that the calling proxy wraps. Nothing in this declaration
        /// records who frees the list it points to.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeatureProxy_listSupportedCaptureParameterTypes")]
        public static extern IntPtr CSharp_ICameraFeatureProxy_listSupportedCaptureParameterTypes(HandleRef jarg1);

        /// <summary>
        /// Adding a listener takes the same two handles as removing it. The listener wrapper must
        /// stay referenced for as long as it is registered, because HandleRef guards it only during
        /// the call.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeatureVideoProxy_addStreamingStateChangedListener")]
        public static extern void CSharp_ICameraFeatureVideoProxy_addStreamingStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// The listener passed here is the kind whose videoStreamingUpdate reaches managed code
        /// through the director delegate.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeatureVideoProxy_addVideoStreamingUpdateListener")]
        public static extern void CSharp_ICameraFeatureVideoProxy_addVideoStreamingUpdateListener(HandleRef jarg1, HandleRef jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeatureVideoProxy_removeStreamingStateChangedListener")]
        public static extern void CSharp_ICameraFeatureVideoProxy_removeStreamingStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// The counterpart of the add call above; it takes the same two handles.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICameraFeatureVideoProxy_removeVideoStreamingUpdateListener")]
        public static extern void CSharp_ICameraFeatureVideoProxy_removeVideoStreamingUpdateListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// The maximum frame rate comes back as a plain int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterFrameRateMaximumProxy_getFrameRateMaximum")]
        public static extern int CSharp_ICaptureParameterFrameRateMaximumProxy_getFrameRateMaximum(HandleRef jarg1);

        /// <summary>
        /// Returns a pointer to the native list of supported frame rates, which the caller wraps.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterFrameRateMaximumProxy_listSupportedFrameRates")]
        public static extern IntPtr CSharp_ICaptureParameterFrameRateMaximumProxy_listSupportedFrameRates(HandleRef jarg1);

        /// <summary>
        /// The new maximum is passed as an int after the parameter's handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterFrameRateMaximumProxy_setFrameRateMaximum")]
        public static extern void CSharp_ICaptureParameterFrameRateMaximumProxy_setFrameRateMaximum(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Returns a pointer to a native image format object, which a caller can wrap, for example
        /// in an IImageFormatProxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterImageFormatProxy_getDefaultImageFormat")]
        public static extern IntPtr CSharp_ICaptureParameterImageFormatProxy_getDefaultImageFormat(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterImageFormatProxy_listSupportedImageFormatTypes")]
        public static extern IntPtr CSharp_ICaptureParameterImageFormatProxy_listSupportedImageFormatTypes(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterImageResolutionProxy_listSupportedResolutions")]
        public static extern IntPtr CSharp_ICaptureParameterImageResolutionProxy_listSupportedResolutions(HandleRef jarg1);

        /// <summary>
        /// Each getCaptureParameter entry takes the handle of a generic capture parameter and
        /// returns a pointer to the typed view of that same parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterProxy_getCaptureParameterFrameRateMaximum")]
        public static extern IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterFrameRateMaximum(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterProxy_getCaptureParameterImageResolution")]
        public static extern IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterImageResolution(HandleRef jarg1);

        /// <summary>
        /// Same shape as the other typed-view getters; it returns the panorama overlap view.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterProxy_getCaptureParameterPanoramaOverlap")]
        public static extern IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterPanoramaOverlap(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterProxy_getCaptureParameterVideoDigitalZoom")]
        public static extern IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterVideoDigitalZoom(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterProxy_getCaptureParameterVideoQuality")]
        public static extern IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterVideoQuality(HandleRef jarg1);

        /// <summary>
        /// Same shape; it returns the video resolution view.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterProxy_getCaptureParameterVideoResolution")]
        public static extern IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterVideoResolution(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterProxy_getCaptureParameterWhiteBalance")]
        public static extern IntPtr CSharp_ICaptureParameterProxy_getCaptureParameterWhiteBalance(HandleRef jarg1);

        /// <summary>
        /// Takes an int after the handle and returns a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterVideoDigitalZoomProxy_getMagnification")]
        public static extern double CSharp_ICaptureParameterVideoDigitalZoomProxy_getMagnification(HandleRef jarg1, int jarg2);

        /// <summary>
        /// The step count comes back as a plain int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterVideoDigitalZoomProxy_getNumberOfSteps")]
        public static extern int CSharp_ICaptureParameterVideoDigitalZoomProxy_getNumberOfSteps(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterVideoResolutionProxy_listSupportedResolutions")]
        public static extern IntPtr CSharp_ICaptureParameterVideoResolutionProxy_listSupportedResolutions(HandleRef jarg1);

        /// <summary>
        /// The white balance type crosses as an int, the same way PanoramaStateUpdateEventProxy
        /// passes its state enum.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterWhiteBalanceProxy_getWhiteBalanceType")]
        public static extern int CSharp_ICaptureParameterWhiteBalanceProxy_getWhiteBalanceType(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterWhiteBalanceProxy_listSupportedWhiteBalanceTypes")]
        public static extern IntPtr CSharp_ICaptureParameterWhiteBalanceProxy_listSupportedWhiteBalanceTypes(HandleRef jarg1);

        /// <summary>
        /// The new white balance type is passed as an int, matching the int that the getter above
        /// returns.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ICaptureParameterWhiteBalanceProxy_setWhiteBalanceType")]
        public static extern void CSharp_ICaptureParameterWhiteBalanceProxy_setWhiteBalanceType(HandleRef jarg1, int jarg2);

        /// <summary>
        /// The exposure value is returned directly as a double, with no pointer to wrap.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyExposureCompensationProxy_getExposureValue")]
        public static extern double CSharp_IImagePropertyExposureCompensationProxy_getExposureValue(HandleRef jarg1);

        /// <summary>
        /// Takes and returns a raw IntPtr rather than a HandleRef. It converts a derived native
        /// pointer to its base-class pointer while a wrapper is being constructed, before any
        /// HandleRef exists.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_SWIGUpcast")]
        public static extern IntPtr CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_SWIGUpcast(IntPtr jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getContractProperty")]
        public static extern IntPtr CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getContractProperty(HandleRef jarg1);

        /// <summary>
        /// The property type comes back as an int that the caller casts to its enum.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getImagingPropertyType")]
        public static extern int CSharp_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy_getImagingPropertyType(HandleRef jarg1);

        /// <summary>
        /// The same upcast for the telescope-relative property, also taking a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_SWIGUpcast")]
        public static extern IntPtr CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_SWIGUpcast(IntPtr jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getContractProperty")]
        public static extern IntPtr CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getContractProperty(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getImagingPropertyType")]
        public static extern int CSharp_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy_getImagingPropertyType(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagePropertyIntrinsicDistortionProxy_getContractProperty")]
        public static extern IntPtr CSharp_IImagePropertyIntrinsicDistortionProxy_getContractProperty(HandleRef jarg1);

        /// <summary>
        /// Takes the handle of a generic imaging property and returns the orientation view that
        /// OrientationImageProperty reads from.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagingPropertyProxy_getCameraImagePropertyOrientation")]
        public static extern IntPtr CSharp_IImagingPropertyProxy_getCameraImagePropertyOrientation(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicCameraRelativeToTelescope")]
        public static extern IntPtr CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicCameraRelativeToTelescope(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicTelescopeRelativeToInstrument")]
        public static extern IntPtr CSharp_IImagingPropertyProxy_getImagePropertyExtrinsicTelescopeRelativeToInstrument(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_IImagingPropertyProxy_getImagePropertyIntrinsicDistortion")]
        public static extern IntPtr CSharp_IImagingPropertyProxy_getImagePropertyIntrinsicDistortion(HandleRef jarg1);

        /// <summary>
        /// Returns a pointer to the native list of supported property types, which the caller
        /// wraps.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_ImagePropertyContainerProxy_listSupportedPropertyTypes")]
        public static extern IntPtr CSharp_ImagePropertyContainerProxy_listSupportedPropertyTypes(HandleRef jarg1);

        /// <summary>
        /// Meant to be called once, by an owning wrapper's Dispose, as
        /// PanoramaStateUpdateEventProxy does with its own delete. The pointer must not be used
        /// after this call.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_delete_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy")]
        public static extern void CSharp_delete_IImagePropertyExtrinsicCameraRelativeToTelescopeProxy(HandleRef jarg1);

        /// <summary>
        /// The matching delete for the telescope-relative property, with the same once-only rule.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Vision", EntryPoint = "CSharp_delete_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy")]
        public static extern void CSharp_delete_IImagePropertyExtrinsicTelescopeRelativeToInstrumentProxy(HandleRef jarg1);
    }
}

