/*
 * Simulates an autolock calibration for a mock total station. The constructor registers two steps
 * with a CalibrationRunner: an automatic step that changes the simulated instrument's face, and a
 * result step that yields a zero collimation error. RunCalibrationBlocking marks this calibration
 * as active on the controller, waits, runs the steps, and then clears the active type. No
 * parameter or requirement types are offered.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
	public class AutolockCalibration : Interfaces.TotalStation.Calibration.AutolockCalibration
	{
		readonly MockSensor _sensor;
		readonly SsiCalibrationBase _controller;
		readonly CalibrationRunner _runner;

		public AutolockCalibration(MockSensor sensor, SsiCalibrationBase controller)
		{
			_sensor = sensor;
			_controller = controller;
			_runner = new CalibrationRunner();
			// The step objects returned by the runner are kept in Step3ChangeFace and
			// Step6Results, while Steps exposes the runner's own list.
			Step3ChangeFace = _runner.AddAutomaticStep(ChangeFaceStep);
			Step6Results = _runner.AddResultStep(GetCalibrationResult);
		}

		public override IEnumerable<CalibrationParameterType> ListSupportedParameterTypes()
		{
			yield break;
		}

		public override IEnumerable<CalibrationRequirementType> ListSupportedCalibrationRequirementTypes()
		{
			yield break;
		}

		public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type)
		{
			throw new System.NotSupportedException("Calibration Requirement type is not supported");
		}

		public override ICalibrationRequirement GetCalibrationRequirement(CalibrationRequirementType type,
			IEnumerable<ICalibrationParameter> parameters)
		{
			// The parameters are ignored, so this overload throws NotSupportedException just like
			// the single-argument one.
			return GetCalibrationRequirement(type);
		}

		public override ICalibrationParameter CreateParameter(CalibrationParameterType type)
		{
			throw new System.NotSupportedException("Calibration parameter type is not supported");
		}
		public override void RunCalibrationBlocking(IEnumerable<ICalibrationParameter> parameters)
		{
			// If ThrowSensorErrors throws, it does so before ActiveCalibrationType is changed.
			_sensor.ThrowSensorErrors();
			_controller.ActiveCalibrationType = this.Type;
			MockSimulatorBase.WaitTimeOut(500);
			CalibrationState state = _runner.RunSteps(parameters.ToArray());
			// The type is cleared before the cancellation check, so a cancelled run also leaves
			// the controller with no active calibration.
			_controller.ActiveCalibrationType = CalibrationType.None;
			if (state == CalibrationState.Cancelled)
				throw new System.OperationCanceledException("Operation has been canceled.");
		}

		public override void EndRunCalibration(System.IAsyncResult asyncResult)
		{
			AsyncHelper.EndMethod(asyncResult);
		}

		IEnumerable<ICalibrationResult> GetCalibrationResult(IEnumerable<ICalibrationParameter> parameters)
		{
			// Both collimation values are fixed at zero.
			yield return new DriverCommon.Interfaces.TotalStation.Calibration.CalibrationResultCollimationError(0, 0);
		}

		public override IEnumerable<ICalibrationStep> Steps
		{
			get { return _runner.Steps; }
		}

		void ChangeFaceStep(IEnumerable<ICalibrationParameter> parameters)
		{
			_sensor.Simulator.ChangeFace();
		}
	}
}
