using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.Interfaces.Vision.Camera
{
	/// <summary>
	/// Base interface of all camera features
	/// </summary>
	public interface ICameraFeature
	{
		/// <summary>
		/// Returns the type of the feature
		/// </summary>
		CameraFeatureType FeatureType { get; }

		/// <summary>
		/// Checks if a certain CaptureParameter is supported by the feature
		/// </summary>
		/// <param name="captureParameterType">The type of the CaptureParameter that should be checked for</param>
		/// <returns>True if the CaptureParameter is available, false if it is not</returns>
		bool IsSupported(CaptureParameterType captureParameterType);

		/// <summary>
		/// Create a capture parameter
		/// </summary>
		/// <param name="type">Identifier specifying the parameter.</param>
		/// <returns>Instance of a CaptureParameter</returns>
		ICaptureParameter CreateCaptureParameter(CaptureParameterType type);

		/// <summary>
		/// List all supported CaptureParameterType's of the feature
		/// </summary>
		/// <returns>List of supported CaptureParameterType's</returns>
		IEnumerable<CaptureParameterType> ListSupportedCaptureParameterTypes();
	}
}
