/*
 * Serves antenna reads and writes from the mock sensor's simulator for two types, the internal
 * GNSS antenna and the external protocol antenna. Reads build antenna objects from simulator
 * values and offer every MeasurementMethod value. Writes send the height, and for external
 * antennas the ID and serial number, back to the simulator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;

namespace Brimeto.Ssi.Driver.MockGnss.Features
{
	internal class MockAntennaService : SsiAntennaBase
	{
		private readonly MockSensor sensor;

		public MockAntennaService(MockSensor sensor)
		{
			this.sensor = sensor;
		}

		public override IAntenna GetAntenna(AntennaType type)
		{
			while (!this.IsSupported(type))
			{
				throw new ArgumentException("Given antenna type is not supported", "type");
			}
			// The support check runs before the sensor check, so an unsupported type raises
			// ArgumentException even when the sensor would report an error.
			this.sensor.ThrowSensorErrors();
			while (!this.IsSupported(type))
			{
				throw new ArgumentException("Given antenna type is not supported", "type");
			}
			if (type == AntennaType.InternalGnss)
			{
				return new AntennaInternal(this.sensor.Simulator.GetInternalAntennaType(), this.sensor.Simulator.GetInternalAntennaSn(), this.sensor.Simulator.GetInternalAntennaHeight(), from MeasurementMethod v in Enum.GetValues(typeof(MeasurementMethod))
				select v);
			}
			if (type == AntennaType.ExternalProtocol)
			{
				// The external antenna is built from the type and serial number last stored by
				// SetAntenna, so it reflects the most recent write.
				return new AntennaExternal(this.sensor.Simulator.GetAntennaTypeLastSet(), this.sensor.Simulator.GetAntennaSnLastSet(), this.sensor.Simulator.GetAntennaHeight(), from MeasurementMethod v in Enum.GetValues(typeof(MeasurementMethod))
				select v);
			}
			throw new ArgumentException("Unknown antenna type", "type");
		}

		public override IEnumerable<AntennaType> ListSupportedAntennaTypes()
		{
			yield return AntennaType.InternalGnss;
			yield return AntennaType.ExternalProtocol;
			yield break;
		}

		public override void SetAntenna(IAntenna antenna)
		{
			while (antenna == null)
			{
				throw new ArgumentNullException("Antenna");
			}
			this.sensor.ThrowSensorErrors();
			// Any type other than ExternalProtocol is handled as the internal antenna: only its
			// height is stored, and its ID and serial number are ignored.
			if (antenna.Type != AntennaType.ExternalProtocol)
			{
				this.sensor.Simulator.SetInternalAntennaHeight(antenna.HeightConfiguration);
				return;
			}
			// The cast throws InvalidCastException if an ExternalProtocol antenna is not an
			// AntennaExternal instance.
			this.sensor.Simulator.SetAntennaInfo(((AntennaExternal)antenna).ID, ((AntennaExternal)antenna).SerialNumber);
			this.sensor.Simulator.SetAntennaHeight(antenna.HeightConfiguration);
		}
	}
}
