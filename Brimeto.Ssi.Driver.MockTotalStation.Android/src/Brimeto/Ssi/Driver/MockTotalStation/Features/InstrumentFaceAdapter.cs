using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
	/// <summary>
	/// Reports the Instrument Face
	/// </summary>
	internal class InstrumentFaceAdapter : SsiFaceBase
	{
		private readonly MockSensor _sensor;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public InstrumentFaceAdapter(MockSensor sensor)
		{
			this._sensor = sensor;
		}
		
		/// <summary>
		/// Gets the current instrument face.
		/// </summary>
		public override InstrumentFace GetFace()
		{
			// Face queries pass true to ThrowSensorErrors, unlike ChangeFace, so the read follows
			// a different error-check mode than the state-changing call.
			_sensor.ThrowSensorErrors(true);

			return _sensor.Simulator.IsInstrumentOnFace1()
				       ? InstrumentFace.Face1
				       : InstrumentFace.Face2;
		}

		/// <summary>
		/// Lists the supported instrument faces.
		/// </summary>
		public override IEnumerable<InstrumentFace> ListSupportedInstrumentFaces()
		{
			// Both faces are always listed, matching the two values GetFace can return.
			yield return InstrumentFace.Face1;
			yield return InstrumentFace.Face2;
		}

		/// <summary>
		/// Changes the instrument face;
		/// </summary>
		public override void ChangeFace()
		{
			// Sensor errors are checked before the simulator is touched, so a failing sensor
			// leaves the face unchanged.
			_sensor.ThrowSensorErrors();
			_sensor.Simulator.ChangeFace();
		}
	}
}
