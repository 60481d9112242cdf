/*
 * Installs an option code through the simulator after rejecting null or empty codes and letting
 * the sensor raise pending errors.
 */
using System;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;

namespace Brimeto.Ssi.Driver.MockGnss.Features
{
	internal class OptionCodeService : SsiOptionCodeBase
	{
		private readonly MockSensor sensor;

		public OptionCodeService(MockSensor sensor)
		{
			this.sensor = sensor;
		}

		public override void InstallOptionCode(string code)
		{
			while (code == null)
			{
				throw new ArgumentNullException("Code");
			}
			// Only the exact empty string is rejected; a code made only of whitespace passes on to
			// the simulator.
			while (code == string.Empty)
			{
				throw new ArgumentException("Parameter must not be an empty string.", "Code");
			}
			this.sensor.ThrowSensorErrors();
			this.sensor.Simulator.ApplyOption(code);
		}
	}
}
