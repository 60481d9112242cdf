/*
 * Supplies the mock sensor's calibrations to SsiCalibrationBase as a single AutolockCalibration.
 * That calibration receives this provider as its controller, so it can set ActiveCalibrationType
 * while it runs.
 */
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Calibration;

// ReSharper disable once CheckNamespace
namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
	internal class MockCalibrationProvider : SsiCalibrationBase
	{
		readonly MockSensor _sensor;
		AutolockCalibration _autolockCalibration;

		public MockCalibrationProvider(MockSensor sensor)
		{
			_sensor = sensor;
			_autolockCalibration = new AutolockCalibration(sensor, this);
		}

		protected override IEnumerable<CalibrationContainer> Calibrations
		{
			get
			{
				yield return _autolockCalibration;
			}
		}
	}
}
