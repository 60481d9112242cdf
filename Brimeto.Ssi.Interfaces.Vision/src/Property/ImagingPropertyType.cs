namespace Brimeto.Ssi.Interfaces.Vision.Property
{
	/// <summary>
	/// List of possible imaging property types
	/// </summary>
	public class ImagingPropertyType
	{
		/// <summary>
		/// Instance to the type definition of ImagePropertySerialNumber
		/// </summary>
		public static readonly ImagingPropertyType<ICameraImagePropertySerialNumber> SerialNumber = new ImagingPropertyType<ICameraImagePropertySerialNumber>("ImagePropertySerialNumber");

		/// <summary>
		/// Instance to the type definition of ImagePropertyCameraId
		/// </summary>
		public static readonly ImagingPropertyType<ICameraImagePropertyCameraId> CameraID = new ImagingPropertyType<ICameraImagePropertyCameraId>("ImagePropertyCameraId");

		/// <summary>
		/// Instance to the type definition of ImagePropertyOrientation
		/// </summary>
		public static readonly ImagingPropertyType<ICameraImagePropertyOrientation> Orientation = new ImagingPropertyType<ICameraImagePropertyOrientation>("ImagePropertyOrientation");

		/// <summary>
		/// Instance to the type definition of ImagePropertyCalibrationDate
		/// </summary>
		public static readonly ImagingPropertyType<ICameraImagePropertyCalibrationDate> CalibrationDate = new ImagingPropertyType<ICameraImagePropertyCalibrationDate>("ImagePropertyCalibrationDate");

		/// <summary>
		/// Instance to the type definition of CameraImagePropertyCalibration
		/// </summary>
		public static readonly ImagingPropertyType<ICameraImagePropertyCalibration> Calibration = new ImagingPropertyType<ICameraImagePropertyCalibration>("ImagePropertyCalibration");

		/// <summary>
		/// Instance to the type definition of ImagePropertyAutoFocusCalibration
		/// </summary>
		public static readonly ImagingPropertyType<ICameraImagePropertyAutoFocusCalibration> AutoFocusCalibration = new ImagingPropertyType<ICameraImagePropertyAutoFocusCalibration>("ImagePropertyAutoFocusCalibration");

		/// <summary>
		/// Instance to the type definition of CameraImagePropertyLens
		/// </summary>
		public static readonly ImagingPropertyType<ICameraImagePropertyLens> Lens = new ImagingPropertyType<ICameraImagePropertyLens>("ImagePropertyLens");

		/// <summary>
		/// Instance to the type definition of ImagePropertyJpegSettings
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyJpegSettings> JpegSettings = new ImagingPropertyType<IImagePropertyJpegSettings>("ImagePropertyJpegSettings");

		/// <summary>
		/// Instance to the type definition of ImagePropertyAperture
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyAperture> Aperture = new ImagingPropertyType<IImagePropertyAperture>("ImagePropertyAperture");

		/// <summary>
		/// Instance to the type definition of ImagePropertyExposure
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyExposure> Exposure = new ImagingPropertyType<IImagePropertyExposure>("ImagePropertyExposure");

		/// <summary>
		/// Instance to the type definition of ImagePropertyFlip
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyFlip> Flip = new ImagingPropertyType<IImagePropertyFlip>("ImagePropertyFlip");

		/// <summary>
		/// Instance to the type definition of ImagePropertyWhiteBalance
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyWhiteBalance> WhiteBalance = new ImagingPropertyType<IImagePropertyWhiteBalance>("ImagePropertyWhiteBalance");

		/// <summary>
		/// Instance to the type definition of ImagePropertyExposureCompensation
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyExposureCompensation> ExposureCompensation = new ImagingPropertyType<IImagePropertyExposureCompensation>("ImagePropertyExposureCompensation");

		/// <summary>
		/// Instance to the type definition of ImagePropertyIntrinsic
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyIntrinsic> Intrinsic = new ImagingPropertyType<IImagePropertyIntrinsic>("ImagePropertyIntrinsic");

		/// <summary>
		/// Instance to the type definition of ImagePropertyIntrinsicDistortion
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyIntrinsicDistortion> Distortion = new ImagingPropertyType<IImagePropertyIntrinsicDistortion>("ImagePropertyIntrinsicDistortion");

		/// <summary>
		/// Instance to the type definition of ImagePropertyIntrinsicImage
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyIntrinsicImage> IntrinsicImage = new ImagingPropertyType<IImagePropertyIntrinsicImage>("ImagePropertyIntrinsicImage");

		/// <summary>
		/// Instance to the type definition of ImagePropertyCameraSpecs
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyCameraSpecs> CameraSpecs = new ImagingPropertyType<IImagePropertyCameraSpecs>("ImagePropertyCameraSpecs");

		/// <summary>
		/// Instance to the type definition of ImagePropertyExtrinsicCameraRelativeToTelescope
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyExtrinsicCameraRelativeToTelescope> CameraRelativeToTelescope = new ImagingPropertyType<IImagePropertyExtrinsicCameraRelativeToTelescope>("ImagePropertyExtrinsicCameraRelativeToTelescope");

		/// <summary>
		/// Instance to the type definition of ImagePropertyExtrinsicTelescopeRelativeToInstrument
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyExtrinsicTelescopeRelativeToInstrument> TelescopeRelativeToInstrument = new ImagingPropertyType<IImagePropertyExtrinsicTelescopeRelativeToInstrument>("ImagePropertyExtrinsicTelescopeRelativeToInstrument");

		/// <summary>
		/// Instance to the type definition of ImagePropertyExtrinsicEdmRelativeToTelescope
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyExtrinsicEdmRelativeToTelescope> EdmRelativeToTelescope = new ImagingPropertyType<IImagePropertyExtrinsicEdmRelativeToTelescope>("ImagePropertyExtrinsicEdmRelativeToTelescope");

		/// <summary>
		/// Instance to the type definition of ImagePropertySlopeDistance
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertySlopeDistance> SlopeDistance = new ImagingPropertyType<IImagePropertySlopeDistance>("ImagePropertySlopeDistance");

		/// <summary>
		/// Uses the generic type so GetProperty can return the zoom step interface without a cast.
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyDigitalZoomStep> DigitalZoomStep = new ImagingPropertyType<IImagePropertyDigitalZoomStep>("ImagePropertyDigitalZoomStep");

		/// <summary>
		/// Uses the generic type so GetProperty can return the optical zoom step interface without
		/// a cast.
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyOpticalZoomStep> OpticalZoomStep = new ImagingPropertyType<IImagePropertyOpticalZoomStep>("ImagePropertyOpticalZoomStep");

		/// <summary>
		/// Instance to the type definition of ImagePropertyExtrinsicCameraRelativeToTelescope
		/// </summary>
		public static readonly ImagingPropertyType<IImagePropertyExtrinsicCameraRelativeToTelescope> RelativeToTelescope = CameraRelativeToTelescope;

		/// <summary>
		/// Construtor to be able to create
		/// </summary>
		public ImagingPropertyType()
		{
		}
	}
}
