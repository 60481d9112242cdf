using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
	/// <summary>
	/// Stores the offset in the simulator rather than here, so every adapter sharing the sensor
	/// sees the same value.
	/// </summary>
	public class SsiHorizontalAngleAdjustment : SsiHorizontalAngleAdjustmentBase
	{
		private readonly MockSensor _sensor;

		/// <summary>
		/// Constructor
		/// </summary>
		public SsiHorizontalAngleAdjustment(MockSensor sensor)
		{
			this._sensor = sensor;
		}

		/// <summary>
		/// Sets the horizontal angle offset.
		/// </summary>
		/// <param name="horizontalAngleOffset"></param>
		public override void SetHorizontalAngleOffset(double horizontalAngleOffset)
		{
			// The error check runs first so a failing sensor never records the new offset.
			_sensor.ThrowSensorErrors();
			_sensor.Simulator.SetHorizontalAngleAdjustment(horizontalAngleOffset);
		}

		/// <summary>
		/// Gets the horizontal angle offset.
		/// </summary>
		public override double GetHorizontalAngleOffset()
		{
			// Reads go through the same error check as writes, so a faulted sensor cannot report a
			// stale offset.
			_sensor.ThrowSensorErrors();
			return _sensor.Simulator.GetHorizontalAngleAdjustment();
		}
	}
}
