/*
 * Mock NMEA output service. It lists five fixed device ports and creates OutputSettings for a
 * given port. Configuring output stores nothing and only waits. Each call lets the sensor raise
 * pending errors first.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.NMEA;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.Interfaces.Gnss.NMEAOutput;

namespace Brimeto.Ssi.Driver.MockGnss.Features
{
	internal class NmeaOutputService : SsiNmeaOutputBetaBase
	{
		private readonly MockSensor sensor;

		public NmeaOutputService(MockSensor sensor)
		{
			this.sensor = sensor;
		}

		public override IEnumerable<NmeaDevicePort> ListSupportedNmeaDevicePort()
		{
			// Because this is an iterator, the sensor check runs only when enumeration starts, not
			// when the method is called.
			this.sensor.ThrowSensorErrors();
			yield return NmeaDevicePort.BluetoothOne;
			yield return NmeaDevicePort.BluetoothTwo;
			yield return NmeaDevicePort.BluetoothThree;
			yield return NmeaDevicePort.SerialOne;
			yield return NmeaDevicePort.SerialTwo;
			yield break;
		}

		public override void ConfigureNmeaOutput(INmeaOutputSettings outputSettings)
		{
			while (outputSettings == null)
			{
				throw new ArgumentNullException("outputSettings");
			}
			this.sensor.ThrowSensorErrors();
			// The settings are not kept anywhere; the call only waits via WaitTimeOut with 200
			// before returning.
			MockSimulatorBase.WaitTimeOut(200);
		}

		public override INmeaOutputSettings CreateNmeaOutputSettings(NmeaDevicePort nmeaDevicePort)
		{
			while (nmeaDevicePort == null)
			{
				throw new ArgumentNullException("nmeaDevicePort");
			}
			this.sensor.ThrowSensorErrors();
			return new OutputSettings(nmeaDevicePort);
		}
	}
}
