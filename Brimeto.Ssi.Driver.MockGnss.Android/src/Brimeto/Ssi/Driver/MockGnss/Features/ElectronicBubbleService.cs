/*
 * Adapts the mock sensor's simulator to the electronic bubble base class. The constructor
 * subscribes to the simulator's tilt and bubble-state events and forwards each one to the base
 * class's change notifications. The query and streaming methods first let the sensor raise any
 * pending error and then call into the simulator.
 */
namespace Brimeto.Ssi.Driver.MockGnss.Features
{
	internal class ElectronicBubbleService : Brimeto.Ssi.DriverCommon.Interfaces.Gnss.SsiElectronicBubbleBase
	{
		private readonly Brimeto.Ssi.Driver.MockGnss.MockSensor sensor;

		/// <summary>
		/// The motion-sensor state starts as Invalid until the simulator raises a bubble-state
		/// event, which the handler below forwards.
		/// </summary>
		public ElectronicBubbleService(Brimeto.Ssi.Driver.MockGnss.MockSensor sensor) : base(Brimeto.Ssi.Interfaces.Gnss.MotionSensorState.Invalid)
		{
			this.sensor = sensor;
			this.sensor.Simulator.NewTiltValues += this.OnNewTiltValues;
			this.sensor.Simulator.NewElectronicBubbleState += this.OnNewElectronicBubbleState;
		}

		private void OnNewTiltValues(object sender, Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble.TiltValuesChangedEventArgs e)
		{
			base.OnTiltValuesChanged(e.TiltValues);
		}

		private void OnNewElectronicBubbleState(object sender, Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble.ElectronicBubbleStateChangedEventArgs e)
		{
			base.OnElectronicBubbleStateChanged(e.ElectronicBubbleState);
		}

		/// <summary>
		/// Returns a freshly randomized reading from the simulator rather than the last value
		/// streamed through the tilt event.
		/// </summary>
		public override Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble.TiltValues GetTiltValues()
		{
			this.sensor.ThrowSensorErrors();
			return this.sensor.Simulator.CreateRandomTiltValues();
		}

		public override void StartStreamingTiltValues()
		{
			this.sensor.ThrowSensorErrors();
			// If EnableTiltReporting throws, the state stays at Starting; if ThrowSensorErrors
			// throws, the state is untouched.
			base.StreamingState = Brimeto.Ssi.Interfaces.StreamingState.Starting;
			this.sensor.Simulator.EnableTiltReporting();
			base.StreamingState = Brimeto.Ssi.Interfaces.StreamingState.Streaming;
		}

		public override void StopStreamingTiltValues()
		{
			this.sensor.ThrowSensorErrors();
			base.StreamingState = Brimeto.Ssi.Interfaces.StreamingState.Stopping;
			this.sensor.Simulator.DisableTiltReporting();
			base.StreamingState = Brimeto.Ssi.Interfaces.StreamingState.Stopped;
		}

		/// <summary>
		/// Unlike the other methods, this one does not call ThrowSensorErrors, so the limit is
		/// passed to the simulator's calibration hours even while the sensor would report an error.
		/// </summary>
		public override void SetCalibrationAgeLimit(int calibrationAgeLimit)
		{
			this.sensor.Simulator.SetCalibrationHours(calibrationAgeLimit);
		}

		public override Brimeto.Ssi.Interfaces.Gnss.CalibrationAgeInformation GetCalibrationAgeInformation()
		{
			this.sensor.ThrowSensorErrors();
			// Pairs the simulator's current time with its stored calibration hours.
			return new Brimeto.Ssi.Interfaces.Gnss.CalibrationAgeInformation(this.sensor.Simulator.GetCurrentTime(), this.sensor.Simulator.GetCalibrationHours());
		}
	}
}
