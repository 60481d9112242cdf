/*
 * Declares a calibration parameter that carries the CameraInformation a calibration applies to,
 * with queries for the supported cameras, either as a list or one at a time.
 */
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Vision.Camera;

namespace Brimeto.Ssi.Interfaces.Vision.Calibration
{
	/// <summary>
	/// Holds camera specific calibration parameters
	/// </summary>
	public interface ICalibrationParameterCameraInformation : ICalibrationParameter
	{
		CameraInformation CameraInformation { get; set; }

		IEnumerable<CameraInformation> ListSupportedCameras();

		bool IsSupported(CameraInformation cameraInformation);
	}
}
