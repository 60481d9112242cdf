/*
 * Registers three vision calibration kinds as static CalibrationType singletons and declares the
 * abstract step containers they describe. Each container's Type override returns its own
 * singleton, which keeps container and registration paired; subclasses fill the steps through the
 * protected setters.
 */
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Vision.Camera;

namespace Brimeto.Ssi.Interfaces.Vision.Calibration
{
	public class CalibrationTypeVision : CalibrationType
	{
		/// <summary>
		/// Private, so no untyped instance can be made from outside; the registrations below use
		/// the generic CalibrationType instead.
		/// </summary>
		private CalibrationTypeVision(string name) : base(name)
		{
		}

		/// <summary>
		/// All three registrations pass a one-entry list holding the same DLL file name.
		/// </summary>
		public static readonly CalibrationType<CameraCalibration> Camera = new CalibrationType<CameraCalibration>("Camera", new List<string> { "Brimeto.Ssi.Calibration.Vision.NovariSONY.DLL" });
		public static readonly CalibrationType<CameraCalibrationAutomatic> CameraAutomatic = new CalibrationType<CameraCalibrationAutomatic>("CameraAutomatic", new List<string> { "Brimeto.Ssi.Calibration.Vision.NovariSONY.DLL" });
		public static readonly CalibrationType<CameraCalibrationReset> CameraReset = new CalibrationType<CameraCalibrationReset>("CameraReset", new List<string> { "Brimeto.Ssi.Calibration.Vision.NovariSONY.DLL" });
	}

	/// <summary>
	/// Steps are numbered in call order: aim and measure on face 1, change face, aim and measure on
	/// face 2, then a result step and an apply step.
	/// </summary>
	public abstract class CameraCalibration : CalibrationContainer
	{
		public override CalibrationType Type => CalibrationTypeVision.Camera;
		public ICalibrationStepManual Step1AimToTarget { get; protected set; }
		public ICalibrationStepAutomatic Step2MeasureOnFace1 { get; protected set; }
		public ICalibrationStepAutomatic Step3ChangeFace { get; protected set; }
		public ICalibrationStepManual Step4AimToTarget { get; protected set; }
		public ICalibrationStepAutomatic Step5MeasureOnFace2 { get; protected set; }
		public ICalibrationStepResult Step6Result { get; protected set; }
		public ICalibrationStepAutomatic Step7ApplyResults { get; protected set; }
	}

	/// <summary>
	/// Same sequence without the second face: aim, measure, result, apply.
	/// </summary>
	public abstract class CameraCalibrationAutomatic : CalibrationContainer
	{
		public override CalibrationType Type => CalibrationTypeVision.CameraAutomatic;
		public ICalibrationStepManual Step1AimToTarget { get; protected set; }
		public ICalibrationStepAutomatic Step2Measure { get; protected set; }
		public ICalibrationStepResult Step3Result { get; protected set; }
		public ICalibrationStepAutomatic Step4ApplyResults { get; protected set; }
	}

	public abstract class CameraCalibrationReset : CalibrationContainer
	{
		public override CalibrationType Type => CalibrationTypeVision.CameraReset;
		public ICalibrationStepAutomatic Step1ResetCalibration { get; protected set; }
	}

}
