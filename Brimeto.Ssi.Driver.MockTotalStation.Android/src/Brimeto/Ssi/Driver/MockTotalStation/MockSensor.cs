using System.Collections.Generic;

using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.Driver.MockBase.Features;
using Brimeto.Ssi.Driver.MockTotalStation.Features;

namespace Brimeto.Ssi.Driver.MockTotalStation
{
    /// <summary>
    /// This class represents a connection to a device or a virtual device. 
    /// The Sensor is created in the driver and returned from the EstablishSensorConnectionEvent's of the Sensor finder.
    /// </summary>
    public class MockSensor : MockSensorBase
    {
        internal MockSensor(MockDriverBase driver, MockSimulator simulator)
            : base(driver, simulator)
        {
            // Kept here as the concrete MockSimulator type, so features can reach simulator
            // members without casting the base reference.
            Simulator = simulator;
        }

        /// <summary>
        /// Creates the interfaces supported by this sensor. This list should never be empty.
        /// </summary>
        protected override IEnumerable<ISsiInterface> CreateInterfaces()
        {
            yield return new SsiSensorProperties(this);
            yield return new SsiTemperature(this);
            yield return new SsiPressure(this);
            yield return new SsiPpmCorrectionParameter(this);
            yield return new SsiPower(this);
            // Qualified to pick the total station version over the one in MockBase.Features.
            yield return new Features.SsiStatusLight(this);
            yield return new SimulatedTargetProvider(this);
            yield return new MeasurementAdapter(this);
            yield return new IdleAnglesAdapter(this);
            yield return new SsiServo(this);
            yield return new MockServoFocus(this);
            yield return new InstrumentFaceAdapter(this);
            yield return new SsiJoystick(this);
            yield return new MockTrackLightBehavior(this);
            yield return new MockReticle(this);
            yield return new SsiTiltCompensator(this);
            yield return new MockSearch(this);
            yield return new MockTrackingBehavior(this);
            yield return new SsiTilt(this);
            yield return new MockCalibrationProvider(this);
            yield return new Features.SsiHorizontalAngleAdjustment(this);
        }

        /// <summary>
        /// Driver's simulator.
        /// </summary>
        public MockSimulator Simulator { get; private set; }
    }
}
