/*
 * Mock total station driver: the base class obtains the driver information and the sensor through
 * the two factory overrides below, and each new sensor gets its own simulator.
 */
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.Driver.MockTotalStation.Features;

namespace Brimeto.Ssi.Driver.MockTotalStation
{
    [SensorDriver(typeof(MockDriverInformation))]
    public class MockDriver : MockDriverBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="license">License object</param>
        private MockDriver(IApplicationLicense license) : base(license) { }

        protected override IDriverInformation CreateDriverInformation()
        {
            return new MockDriverInformation();
        }

        protected override ISensor CreateSensorInternal()
        {
            // A new simulator per call means sensors created by this driver never share simulator
            // state.
            return new MockSensor(this, new MockSimulator());
        }
    }
}
