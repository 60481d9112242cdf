using System;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Vision.Camera;

namespace Brimeto.Ssi.Interfaces.Vision.Calibration
{
	/// <summary>
	/// Implementation of the calibration parameter for Vision
	/// </summary>
	public class CalibrationParameterTypeVision : CalibrationParameterType
	{
		/// <summary>
		/// Constructor that creates an instance of this type with the given name.
		/// </summary>
		public CalibrationParameterTypeVision(string name) : base(name)
		{
			
		}

		/// <summary>
		/// The type parameter binds this key to ICalibrationParameterCameraInformation, so lookups
		/// by it return that interface.
		/// </summary>
		public static readonly CalibrationParameterTypeVision<ICalibrationParameterCameraInformation>
			CameraInformation =
				new CalibrationParameterTypeVision<ICalibrationParameterCameraInformation>("Camera Information");

	}

	/// <summary>
	/// Class to define a calibration parameter type
	/// </summary>
	/// <typeparam name="TCalibrationParameter">Type of the associated calibration parameter</typeparam>
	public class CalibrationParameterTypeVision<TCalibrationParameter> : CalibrationParameterTypeVision
		where TCalibrationParameter : ICalibrationParameter
	{
		/// <summary>
		/// Constructor to create an instance of the generic CalibrationParameterTypeVision
		/// </summary>
		public CalibrationParameterTypeVision(string name) : base(name)
		{

		}
	}

}
