using System.Collections.Generic;
using Brimeto.Ssi.Driver.MockGnss.Features;
using Brimeto.Ssi.Driver.MockBase;

namespace Brimeto.Ssi.Driver.MockGnss
{
  /// <summary>
  /// The attribute ties this driver to its information type.
  /// </summary>
  [SensorDriver(typeof(MockGnssDriverInformation))]
  public class MockDriver : MockDriverBase
  {
    private MockDriver(IApplicationLicense license) : base(license)
    {

    }

    /// <summary>
    /// Creates driver information object
    /// </summary>
    protected override IDriverInformation CreateDriverInformation()
    {
      return new MockGnssDriverInformation();
    }

    /// <summary>
    /// Creates the mock sensor around a new simulator
    /// </summary>
    protected override ISensor CreateSensorInternal()
    {
      // Each created sensor gets its own simulator, so sensors never share simulated state.
      return new MockSensor(this, new MockSimulator());
    }
  }

    /// <summary>
    /// Mock sensor driven by a Gnss simulator
    /// </summary>
    public class MockSensor : MockSensorBase
    {
        private MockSimulator simulator;

        /// <summary>
        /// Creates the mock sensor around the given simulator
        /// </summary>
        internal MockSensor(MockDriverBase driver, MockSimulator gnsssimulator) : base(driver, gnsssimulator)
        {
            // The base also receives the simulator, and this typed reference lets features reach
            // the Gnss-specific simulator without casting.
            Simulator = gnsssimulator;
        }

        /// <summary>
        /// Resets the simulator once the sensor is connected.
        /// </summary>
        protected override void OnConnected()
        {
            base.OnConnected();
            // The base connection handling runs first, so every new connection starts from a
            // freshly reset simulator rather than from state left by an earlier session.
            Simulator.Reset();
        }

        /// <summary>
        /// Creates the interfaces (features) of the sensor
        /// </summary>
        protected override IEnumerable<Ssi.ISsiInterface> CreateInterfaces()
        {
            // This is a lazy iterator, so each enumeration constructs a new set of feature objects
            // in the order listed.
            yield return new MockBase.Features.SsiSensorProperties(this);
            yield return new MockBase.Features.SsiPower(this);
            yield return new OptionCodeService(this);
            yield return new MockAntennaService(this);
            yield return new RtxQuickStartDriver(this);
            yield return new MockPositioning(this);
            yield return new ElectronicBubbleService(this);
            yield return new RtkDriver(this);
            yield return new SimulatedSatellites(this);
            yield return new NmeaOutputService(this);

            // This is the only feature built without a reference to the sensor.
            yield return new MockGnss.Features.SsiSubscriptions();
        }

        /// <summary>
        /// Simulator that drives this sensor
        /// </summary>
        public MockSimulator Simulator
        {
            get { return simulator; }
            private set { simulator = value; }
        }
    }
}
