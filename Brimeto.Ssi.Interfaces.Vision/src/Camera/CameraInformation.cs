using System.Collections.Generic;
using System.IO;
using Brimeto.Ssi.Interfaces.Vision.Camera;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Panorama;
using Brimeto.Ssi.Interfaces.Vision.Property;
using Brimeto.Ssi.Interfaces.Vision.Video;

namespace Brimeto.Ssi.Interfaces.Vision.Camera
{
	/// <summary>
	/// Used to identify a camera
	/// </summary>
	public enum CameraInformation
	{
		/// <summary>
		/// The main camera, which is mainly used for overview images
		/// </summary>
		Default,
		/// <summary>
		/// Tele lens camera, a telescopic magnification of 20x is advertised : 1
		/// </summary>
		Tele,
		/// <summary>
		/// Measure camera, which is used in combination with the electronic distance measurement to guarantee a true aiming system.
		/// </summary>
		Measure,
		/// <summary>
		/// Overview camera, which is used in combination with the GNSS system to acquire an overview of the surroundings.
		/// </summary>
		Overview,
		/// <summary>
		/// Plummet camera of instruments that is looking down supporting system integration tasks (automatic levelling/leveling).
		/// </summary>
		Plummet,
		/// <summary>
		/// The tele laser pointer that aligns with the picture center of Tele camera.
		/// </summary>
		Laser,
	}

	/// <summary>
	/// Instance that represents a camera
	/// </summary>
	public interface ICamera
	{
		/// <summary>
		/// Returns the information object
		/// </summary>
		CameraInformation CameraInfo { get; }

		/// <summary>
		/// This method returns true, if a property exists
		/// </summary>
		/// <param name="type">Identifier specifying the property. </param>
		bool HasProperty(ImagingPropertyType type);

		/// <summary>
		/// Returns the value of a property from the camera
		/// </summary>
		/// <param name="type">Identifier specifying the property. </param>
		IImagingProperty GetProperty(ImagingPropertyType type);

		/// <summary>
		/// Returns a typed camera property instance
		/// </summary>
		/// <typeparam name="TImagingProperty">
		/// Caller must specify the type of the object, that can be extracted from the camera here.
		/// Also see the interfaces being derived from IImagingProperty.
		/// </typeparam>
		/// <param name="type">Generic identifier specifying the property</param>
		TImagingProperty GetProperty<TImagingProperty>(ImagingPropertyType<TImagingProperty> type)
			where TImagingProperty : class, IImagingProperty;

		/// <summary>
		/// This method returns true, if a feature exists
		/// </summary>
		/// <param name="type">Identifier specifying the feature. </param>
		bool HasFeature(CameraFeatureType type);

		/// <summary>
		/// Returns a referene of a camera feature, if existing
		/// </summary>
		/// <param name="type">Identifier specifying the feature.</param>
		ICameraFeature GetFeature(CameraFeatureType type);

		/// <summary>
		/// Returns a referene of a camera feature, if existing
		/// </summary>
		/// <param name="type">Generic identifier specifying the feature.</param>
		/// <typeparam name="TCameraFeature">Generic identifier specifying the feature.</typeparam>
		TCameraFeature GetFeature<TCameraFeature>(CameraFeatureType<TCameraFeature> type)
			where TCameraFeature : class, ICameraFeature;

		/// <summary>
		/// Checks if a certain CaptureParameters is supported
		/// </summary>
		/// <param name="captureParameterType">The type of the CaptureParameter that should be checked for</param>
		/// <returns>True if the CaptureParameter is available, false it      is not</returns>
		bool IsSupported(CaptureParameterType captureParameterType);

		/// <summary>
		/// Create a capture parameter
		/// </summary>
		/// <param name="type">Identifier specifying the feature.</param>
		/// <returns>Instance of a CaptureParameter</returns>
		ICaptureParameter CreateCaptureParameter(CaptureParameterType type);

		/// <summary>
		/// List all supported CaptureParameterType's
		/// </summary>
		/// <returns>List of supported CaptureParameterType's</returns>
		IEnumerable<CaptureParameterType> ListSupportedCaptureParameterTypes();

		/// <summary>
		/// Holds all parameter that have been set by applications for image capturing etc.
		/// See added instances for detail. Remove to unset. Present to set.
		///
		/// An error during capturing an image, indicates that not all necessary parameters are set.
		/// e.g.: Panorama requires at least HorizontalAngleParameter or VerticalAngleParameter
		/// To get the number of images to be taken.
		/// </summary>
		IEnumerable<ICaptureParameter> Parameter { get; set; }
	}
}
namespace Brimeto.Ssi.Interfaces.Vision
{
	/// <summary>
	/// Interface for Vision feature. Can be instantiated using the Ssi.GetInterface(InterfaceType) factory method.
	/// </summary>
	public interface ISsiVision : ISsiInterface
	{
		/// <summary>
		/// List all the available cameras on the current instrument as CameraId.
		/// </summary>
		IEnumerable<CameraInformation> ListAvailableCameras();

		/// <summary>
		/// Checks if given <paramref name="cameraInformation"/> is available and by this can be interfaced.
		/// </summary>
		bool HasCamera(CameraInformation cameraInformation);

		/// <summary>
		/// Returns specified camera object.
		/// </summary>
		ICamera GetCamera(CameraInformation cameraId);

		/// <summary>
		/// This method un-wraps H264 encoded video stream and returns an image stream
		///	This method will be used for only displaying the video stream images in the app.
		///	For video recording the raw H264 stream will be directly used for recording.
		/// </summary>
		Stream DecodeH264Frame(byte[] h264buffer, int width, int height);
	}
}
